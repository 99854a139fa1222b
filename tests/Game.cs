using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// the engine is static: one test at a time
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// loads a scene the way the game reaches it, through the select screen, and runs frames
static class Game
{
    public const float dt = 1 / 30f;

    public static void Load (int scene)
    {
        // The engine is static, so it is cleared before every scene or objects from the last test
        // would remain.
        Engine.Reset ();
        Scenes.Register ();
        SceneManager.LoadScene (0);
        // A loaded scene is in place only after a frame has run.
        Run (dt);
        if (scene != 0) {
            SceneManager.LoadScene (scene);
            Run (dt);
        }
    }

    // the select screen, the given players ready, then Start from the first of them
    public static void Play (params int[] ready)
    {
        Load (0);
        foreach (int i in ready)
            Hold ("Jump" + i, dt);
        // ready must hold at least one player; ready[0] throws when it is empty.
        Hold ("Start" + ready [0], dt);
    }

    public static void Run (float seconds)
    {
        // Stops half a frame short so float drift adds no extra frame: Run(0.1f) runs 3 frames and
        // Run(dt) runs one.
        for (float t = 0; t < seconds - dt / 2; t += dt)
            Engine.Frame (dt);
    }

    public static void Hold (string axis, float seconds, float value = 1)
    {
        Engine.SetAxis (axis, value);
        Run (seconds);
        Engine.SetAxis (axis, 0);
        // One more frame with the axis at zero, so the release itself is seen.
        Run (dt);
    }

    public static int Scene => SceneManager.GetActiveScene ().buildIndex;

    public static T[] All<T> () where T : Object => Object.FindObjectsOfType<T> ();

    /// <summary>
    /// Throws unless exactly one exists.
    /// </summary>
    public static T One<T> () where T : Object => All<T> ().Single ();

    public static AudioSource[] Sounds => All<sfxInstance> ().Select (s => s.GetComponent<AudioSource> ()).ToArray ();

    // a contact with the raft's deck, as physics delivers it
    public static void OnRaft (Component c, string message) => c.gameObject.SendMessage (message, new Collision (One<Raft> ().GetComponent<Collider> ()));
}
