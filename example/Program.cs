/*
 * Plays a scripted session against the engine host. Main registers and loads the scenes, presses
 * input axes through Hold, and lets time pass through Run in fixed dt steps. Each step runs
 * Physics, which sends the contact and trigger messages that Unity's physics would, then
 * Engine.Frame, which runs the scripts and moves bodies, then Watch, which prints what changed.
 * The static sets keep state between steps: standing turns deck contact into Enter, Stay and Exit
 * messages, touching fires each trigger overlap once, and seen prints each object once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Unity's part of a session: loads the select screen, sets the input axes frame by frame, delivers
// the contacts that physics would, and prints what the scripts do.
public static class Program
{
    /// <summary>
    /// Every step is this long, and Run rounds a duration to whole steps, so 0.1 s is three frames
    /// and dt is one.
    /// </summary>
    const float dt = 1 / 30f;
    static float clock;
    static string scene;
    /// <summary>
    /// Starts at -1 so that the first wave number Watch reads differs from it and is printed.
    /// </summary>
    static int wave = -1;
    static readonly HashSet<Object> seen = new HashSet<Object> ();
    static readonly HashSet<Rigidbody> standing = new HashSet<Rigidbody> ();
    static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

    public static void Main ()
    {
        Random.InitState (3);
        Scenes.Register ();
        SceneManager.LoadScene (0);
        Run (0.1f);

        // Each Hold keeps the axis at its value for the given time and then at 0 for one frame, so
        // two Holds in a row on Vertical1 read as two separate presses.
        Hold ("Vertical0", 1, 0.1f);
        Hold ("Vertical1", -1, 0.1f);
        Hold ("Vertical1", -1, 0.1f);
        Hold ("Jump0", 1, 0.1f);
        Hold ("Jump1", 1, 0.1f);
        foreach (PlayerSelect s in Object.FindObjectsOfType<PlayerSelect> ())
            Print ($"player {s.playerNum} picks {s.myClass}, ready: {s.ready}");
        Hold ("Start0", 1, 0.1f);
        Run (2);

        Player monk = Players ().First (p => p.playerNum == 1);
        Hold ("Shoot0", 1, 0.6f);
        Run (1);

        Enemy target;
        // Waits, with no time limit, until some enemy's body has landed on the deck, since
        // standing holds only bodies that Physics put on it.
        while ((target = Object.FindObjectsOfType<Enemy> ().FirstOrDefault (e => standing.Contains (e.GetComponent<Rigidbody> ()))) == null)
            Run (dt);
        // Walks the monk toward the target at most 90 times; each pass holds Horizontal1 for one
        // frame and releases it for one, and the loop stops once they are within 1.2 units.
        for (int i = 0; i < 90 && Distance (target.transform, monk.transform) > 1.2f; i++)
            Hold ("Horizontal1", target.transform.position.x > monk.transform.position.x ? 1 : -1, dt);
        Hold ("Melee1", 1, 0.7f);
        Run (0.6f);

        Hold ("Jump1", 1, 0.1f);
        Print ($"monk jumps: velocity {monk.GetComponent<Rigidbody> ().velocity}");
        Run (1);
        Print ($"monk lands at {monk.transform.position}");

        RunUntil ("win", 30);
        Hold ("Start0", 1, dt);
        Hold ("Jump0", 1, 0.1f);
        Hold ("Jump1", 1, 0.1f);
        Hold ("Start1", 1, dt);
        Print ($"second game: {Players ().Length} players");
        Raft raft = Object.FindObjectsOfType<Raft> ().Single ();
        // Lowers the raft by dt units a frame, one unit a second, until a script turns its
        // collider off.
        while (raft.GetComponent<Collider> ().enabled) {
            raft.transform.position -= new Vector3 (0, dt, 0);
            Run (dt);
        }
        Print ($"the raft sinks below {raft.dieAt}: its collider is off");
        RunUntil ("lose", 10);
        Hold ("Start1", 1, dt);
    }

    static Player[] Players () => Object.FindObjectsOfType<Player> ();

    static void Print (string line) => System.Console.WriteLine ($"{clock,6:F2}s  {line}");

    static float Distance (Transform a, Transform b) => (a.position - b.position).magnitude;

    static void Hold (string axis, float value, float seconds)
    {
        Engine.SetAxis (axis, value);
        Run (seconds);
        Engine.SetAxis (axis, 0);
        Run (dt);
    }

    static void RunUntil (string name, float seconds)
    {
        for (float t = 0; t < seconds && scene != name; t += dt)
            Run (dt);
    }

    static void Run (float seconds)
    {
        // Stops half a step short of seconds so float drift in t cannot add or drop a frame;
        // Physics runs first so its messages arrive before this frame's Update, and Watch runs
        // last so it sees what the frame changed.
        for (float t = 0; t < seconds - dt / 2; t += dt) {
            Physics ();
            Engine.Frame (dt);
            clock += dt;
            Watch ();
        }
    }

    // what Unity's physics would do here: gravity, the raft's deck, the ocean floor and the hits
    static void Physics ()
    {
        // Without a raft, as on the select and end screens, no gravity, contact or hit is applied
        // at all.
        Raft raft = Object.FindObjectsOfType<Raft> ().FirstOrDefault ();
        if (raft == null)
            return;
        Collider deck = raft.GetComponent<Collider> ();
        float top = raft.transform.position.y + 1;
        foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody> ()) {
            Vector3 p = body.transform.position;
            if (p.y < -10)
                Object.FindObjectsOfType<OceanFloor> ().Single ().gameObject.SendMessage ("OnTriggerEnter", body.GetComponent<Collider> ());
            if (body.tag != "Player" && body.tag != "Enemy")
                continue;
            // A Player or Enemy lands when the deck collider is on, |x| < 6, y lies between top-1
            // and top+0.5, and it is not rising; with the raft at y 0 the top is 1, so a body
            // falling through y 1.3 snaps to 1.
            if (deck.enabled && System.Math.Abs (p.x) < 6 && p.y < top + 0.5f && p.y > top - 1 && body.velocity.y <= 0) {
                body.velocity = new Vector3 (body.velocity.x * 0.9f, 0, 0);
                body.transform.position = new Vector3 (p.x, top, p.z);
                body.gameObject.SendMessage (standing.Add (body) ? "OnCollisionEnter" : "OnCollisionStay", new Collision (deck));
            } else {
                if (standing.Remove (body))
                    body.gameObject.SendMessage ("OnCollisionExit", new Collision (deck));
                // Gravity of 20 units/s² takes about 0.67 off y velocity per frame; other tags,
                // such as missiles, never fall.
                body.velocity.y -= 20 * dt;
            }
        }
        foreach (Enemy e in Object.FindObjectsOfType<Enemy> ()) {
            Collider c = e.GetComponent<Collider> ();
            foreach (Missile m in Object.FindObjectsOfType<Missile> ())
                if (c.enabled && Distance (m.transform, e.transform) < 1.5f) {
                    m.gameObject.SendMessage ("OnCollisionEnter", new Collision (c));
                    e.gameObject.SendMessage ("OnCollisionEnter", new Collision (m.GetComponent<Collider> ()));
                    Print ($"missile hits the enemy: velocity {e.GetComponent<Rigidbody> ().velocity}");
                }
            foreach (Explosion x in Object.FindObjectsOfType<Explosion> ())
                Touch (x.GetComponent<Collider> (), c, Distance (x.transform, e.transform) < x.transform.localScale.x * 2, "explosion");
            foreach (MeleeTrigger t in Object.FindObjectsOfType<MeleeTrigger> ())
                Touch (t.GetComponent<Collider> (), c, Distance (t.transform, e.transform) < 1.5f, "melee swing of strength " + t.GetStrength ());
        }
    }

    static void Touch (Collider trigger, Collider other, bool near, string what)
    {
        // Leaving range or turning either collider off forgets the pair, so a later overlap fires
        // again; only the enemy gets OnTriggerEnter, with the trigger as its argument.
        if (!near || !trigger.enabled || !other.enabled)
            touching.Remove ((trigger, other));
        else if (touching.Add ((trigger, other))) {
            other.gameObject.SendMessage ("OnTriggerEnter", trigger);
            Print ($"{what} hits the enemy: velocity {other.GetComponent<Rigidbody> ().velocity}, collider on: {other.enabled}");
        }
    }

    static void Watch ()
    {
        if (SceneManager.GetActiveScene ().name != scene) {
            scene = SceneManager.GetActiveScene ().name;
            Print ($"scene {scene}");
            foreach (Player p in Players ())
                Print ($"{p.gameObject.name} spawned for player {p.playerNum} at {p.transform.position}");
        }
        foreach (SpawnMaster m in Object.FindObjectsOfType<SpawnMaster> ())
            if (m.waveNumber != wave)
                Print ($"wave {wave = m.waveNumber}");
        foreach (Enemy e in Object.FindObjectsOfType<Enemy> ())
            if (seen.Add (e))
                Print ($"enemy spawned at {e.transform.position}, thrown at {e.GetComponent<Rigidbody> ().velocity}");
        foreach (Missile m in Object.FindObjectsOfType<Missile> ())
            if (seen.Add (m))
                Print ($"missile of strength {m.strength} fired at {m.GetComponent<Rigidbody> ().velocity}");
        foreach (Explosion x in Object.FindObjectsOfType<Explosion> ())
            if (seen.Add (x))
                Print ($"explosion of strength {x.strength}, scale {x.transform.localScale}");
    }
}
