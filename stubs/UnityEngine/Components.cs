// Stand-in for the Unity engine: the components that the scripts use. No physics, sound or rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [System.Flags]
    public enum RigidbodyConstraints { FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112 }

    // mass 1; moved by its velocity each frame, frozen position axes stay
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.deltaTime : force;
        }

        public void AddForce (float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce (new Vector3 (x, y, z), mode);

        public void AddRelativeForce (float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce (transform.rotation * new Vector3 (x, y, z), mode);

        /// <summary>
        /// Moves by velocity alone, with no gravity, drag or contact, unlike Unity, whose Rigidbody
        /// uses gravity by default.
        /// </summary>
        internal void Move ()
        {
            Vector3 p = transform.position;
            if ((constraints & RigidbodyConstraints.FreezePositionX) == 0)
                p.x += velocity.x * Time.deltaTime;
            if ((constraints & RigidbodyConstraints.FreezePositionY) == 0)
                p.y += velocity.y * Time.deltaTime;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) == 0)
                p.z += velocity.z * Time.deltaTime;
            transform.position = p;
        }
    }

    /// <summary>
    /// Added here as a bare Collider, which Unity cannot do, as its Collider is abstract and is
    /// added as a shape such as BoxCollider.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
    }

    // a contact, delivered by the host with SendMessage
    public class Collision
    {
        public Collision (Collider collider) => this.collider = collider;

        public Collider collider { get; }
    }

    public class SpringJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        float time;

        public bool isPlaying { get; private set; }

        public void Play ()
        {
            isPlaying = clip != null;
            time = 0;
        }

        public void Stop () => isPlaying = false;

        internal void Advance ()
        {
            // Pitch is ignored here, unlike Unity, where it changes playback speed.
            time += Time.deltaTime;
            if (time >= clip.length)
                isPlaying = false;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play () => isPlaying = true;

        public void Stop () => isPlaying = false;
    }

    public class Animator : Component
    {
        Dictionary<string, int> values;

        public void SetBool (string name, bool value) => SetInteger (name, value ? 1 : 0);

        public void SetInteger (string name, int value) => (values ??= new Dictionary<string, int> ()) [name] = value;

        public bool GetBool (string name) => GetInteger (name) != 0;

        public int GetInteger (string name) => values?.GetValueOrDefault (name) ?? 0;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
