// Stand-in for the Unity engine: the host's side of it. The host builds scenes, sets input axes,
// delivers contacts with SendMessage and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject> ();
        internal static List<GameObject> doomed = new List<GameObject> ();
        internal static List<(MonoBehaviour target, string methodName, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
        internal static Dictionary<string, float> axes = new Dictionary<string, float> ();
        internal static List<(string name, Action build)> scenes = new List<(string, Action)> ();
        internal static Scene activeScene;
        internal static int? pendingScene;
        internal static float clock;

        // registers a scene in build order; build makes its objects
        public static void AddScene (string name, Action build) => scenes.Add ((name, build));

        // takes a prefab out of the scene: it gets no messages and outlives scene loads
        public static void Prefab (GameObject gameObject) => gameObject.prefab = true;

        public static void SetAxis (string axisName, float value) => axes [axisName] = value;

        // forgets every object, scene, axis and pending call
        public static void Reset ()
        {
            objects.ToList ().ForEach (g => g.Kill ());
            doomed.Clear ();
            invokes.Clear ();
            axes.Clear ();
            scenes.Clear ();
            pendingScene = null;
            SceneManager.Clear ();
        }

        /// <summary>
        /// Runs Start, Update, due Invoke calls and body movement only; Unity also calls
        /// FixedUpdate, LateUpdate and OnEnable and does its own collision, which Program supplies
        /// by hand.
        /// </summary>
        public static void Frame (float deltaTime)
        {
            Time.deltaTime = deltaTime;
            clock += deltaTime;
            List<MonoBehaviour> behaviours = objects.SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
            foreach (MonoBehaviour b in behaviours)
                if (!b.started && b.Live) {
                    b.started = true;
                    b.Call ("Start");
                }
            foreach (MonoBehaviour b in behaviours)
                if (b.started && b.Live)
                    b.Call ("Update");
            foreach (var due in invokes.Where (i => i.time <= clock).ToList ()) {
                invokes.Remove (due);
                if (due.target != null)
                    due.target.Call (due.methodName);
            }
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody> ())
                body.Move ();
            foreach (AudioSource source in Object.FindObjectsOfType<AudioSource> ())
                if (source.isPlaying)
                    source.Advance ();
            doomed.ForEach (g => g.Kill ());
            doomed.Clear ();
            if (pendingScene is int index) {
                pendingScene = null;
                foreach (GameObject g in objects.Where (g => !g.Root.kept && !g.Root.prefab).ToList ())
                    g.Kill ();
                activeScene = new Scene { name = scenes [index].name, buildIndex = index };
                scenes [index].build ();
                SceneManager.Loaded (activeScene);
            }
        }
    }
}
