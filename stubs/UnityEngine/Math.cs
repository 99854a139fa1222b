// Stand-in for the Unity engine: vectors, rotations, maths, random numbers, time and input.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2 (float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3 (float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3 (1, 1, 1);

        public float magnitude => Mathf.Sqrt (x * x + y * y + z * z);

        public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

        public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion (float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion (0, 0, 0, 1);

        // degrees; turns about z, then x, then y
        public static Quaternion Euler (float x, float y, float z) => Turn (y, 0, 1, 0) * Turn (x, 1, 0, 0) * Turn (z, 0, 0, 1);

        static Quaternion Turn (float degrees, float x, float y, float z)
        {
            float half = degrees * Mathf.PI / 360;
            float s = Mathf.Sin (half);
            return new Quaternion (x * s, y * s, z * s, Mathf.Cos (half));
        }

        public static Quaternion operator * (Quaternion a, Quaternion b)
        {
            return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator * (Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3 (q.x, q.y, q.z);
            Vector3 t = Cross (u, v) * 2;
            return v + t * q.w + Cross (u, t);
        }

        static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static class Mathf
    {
        public const float PI = System.MathF.PI;
        public const float Rad2Deg = 180 / PI;

        public static float Sin (float f) => System.MathF.Sin (f);

        public static float Cos (float f) => System.MathF.Cos (f);

        public static float Atan2 (float y, float x) => System.MathF.Atan2 (y, x);

        public static float Sqrt (float f) => System.MathF.Sqrt (f);
    }

    public static class Random
    {
        static System.Random random = new System.Random ();

        public static void InitState (int seed) => random = new System.Random (seed);

        // both ends included
        public static float Range (float minInclusive, float maxInclusive) => minInclusive + random.Next (0x1000001) / (float)0x1000000 * (maxInclusive - minInclusive);

        public static int Range (int minInclusive, int maxExclusive) => random.Next (minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        /// <summary>
        /// Returns the set value at once, and 0 for an axis never set, unlike Unity, which smooths
        /// keyboard axes and throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis (string axisName) => Engine.axes.GetValueOrDefault (axisName);
    }
}
