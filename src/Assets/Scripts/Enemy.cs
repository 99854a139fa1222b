/*
 * Drives one enemy's movement and its reactions to hits. While it touches a Ground- or
 * UpperDeck-tagged collider and is not stunned, it walks by adding force, reversing after a random
 * interval or on passing xMin or xMax. Missiles, explosions and melee triggers knock it back with
 * impulses and stun it, which stops walking until a random stun timer runs out. Explosions also
 * switch its collider off for deactivateColliderTime seconds.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Set on collision enter with Ground or UpperDeck and cleared on exit with either; walking
    /// only happens while it is true.
    /// </summary>
    bool onRaft;
    public float xMax, xMin;
    public float speed;
    bool goingRight = false;
    Rigidbody myRig;
    public Vector2 randomDirTimeRange;
    float randomDirTime, randomDirClock;
    public float deactivateColliderTime;
    float deactivateColliderClock;
    public Vector2 throwUpForceRange;
    public Vector2 meleeForce;
    public float meleeXWeight;
    bool stunned;
    public Vector2 stunTimeRange;
    float stunClock;
    Collider myCol;
    public Collider uppderDeckCol;
    public AudioClip[] hurtSounds;
    public ParticleSystem myPsTrail;
    public float trailCutoff;
    // Use this for initialization
    void Start ()
    {
        myRig = GetComponent<Rigidbody> ();
        randomDirTime = Random.Range (randomDirTimeRange.x, randomDirTimeRange.y);
        myCol = GetComponent<Collider> ();
    }
	
    // Update is called once per frame
    void Update ()
    {
        if (onRaft && !stunned) {
            randomDirClock += Time.deltaTime;

            //randomizes direction
            if (randomDirClock > randomDirTime) {
                // Draws a fresh interval on each flip, so with randomDirTimeRange (1,3) the enemy
                // turns after 1 to 3 seconds; the clock only advances while it is on the raft and
                // not stunned.
                goingRight = !goingRight;
                randomDirClock = 0;
                randomDirTime = Random.Range (randomDirTimeRange.x, randomDirTimeRange.y);
            }

            //goes in that direction
            if (goingRight) { //right
                // Past a bound the enemy only reverses and gets no push this frame; walking in the
                // new direction starts next frame.
                if (transform.position.x > xMax) {
                    goingRight = false;
                } else
                    Walk (1);
            } else {
                if (transform.position.x < xMin) {
                    goingRight = true;
                } else
                    Walk (-1);
            }
        }

        //reactivates the collider
        if (deactivateColliderClock > 0) {
            // Counts down only while positive, so the collider is re-enabled once, on the frame
            // the clock crosses zero.
            deactivateColliderClock -= Time.deltaTime;
            if (deactivateColliderClock <= 0)
                GetComponent<Collider> ().enabled = true;
        }

        //upper deck turn off logic
        if (myRig.velocity.y > 0) {
            uppderDeckCol.enabled = false;
        } else
            uppderDeckCol.enabled = true;

        // Play and Stop are only called when the state changes, so a trail that is already playing
        // is not restarted each frame.
        if (myRig.velocity.magnitude > trailCutoff && stunned) {
            if (!myPsTrail.isPlaying)
                myPsTrail.Play ();
        } else if (myPsTrail.isPlaying)
            myPsTrail.Stop ();

        if (stunned) {
            stunClock -= Time.deltaTime;
            if (stunClock <= 0) {
                stunned = false;
            }
        }
    }

    void Walk (float direction) //-1, 0 or 1
    {
        // Acceleration mode ignores mass, and the force is added every frame the enemy walks, so
        // its speed keeps building in that direction.
        myRig.AddForce (new Vector3 (direction * speed, 0, 0), ForceMode.Acceleration);
    }

    void OnCollisionEnter (Collision other)
    {
        if (other.collider.tag == "Ground" || other.collider.tag == "UpperDeck")
            onRaft = true;
        if (other.collider.tag == "Missile") {
            float str = other.collider.GetComponent<Missile> ().strength;
            Stun ();
            // The upward impulse scales with the missile's strength: range (4,6) and strength 2
            // give an impulse between 8 and 12.
            myRig.AddForce (0, Random.Range (throwUpForceRange.x, throwUpForceRange.y) * str, 0, ForceMode.Impulse);
        }
    }

    void OnCollisionExit (Collision other)
    {
        if (other.collider.tag == "Ground" || other.collider.tag == "UpperDeck")
            onRaft = false;
    }

    void OnTriggerEnter (Collider other)
    {
        if (other.tag == "Explosion") {

            float str = other.GetComponent<Explosion> ().strength;
            DeactivateCollider ();

            // The push points away from the explosion: -1 when the explosion lies to the right,
            // otherwise 1.
            float xDir = 1;

            //detemines dir
            if (other.transform.position.x > transform.position.x)
                xDir = -xDir;

            // throwUpForceRange.x is the sideways impulse and .y the upward one, both scaled by
            // strength; (3,5) with strength 2 pushes 6 sideways and 10 up.
            myRig.AddForce (throwUpForceRange.x * str * xDir, throwUpForceRange.y * str, 0, ForceMode.Impulse);
            Stun ();
        }
        if (other.tag == "Melee") {
            float str = other.GetComponent<MeleeTrigger> ().GetStrength ();

            Vector2 force = new Vector2 ();

            // The side is taken from the trigger's parent, so a melee trigger must have a parent
            // transform.
            if (other.transform.parent.position.x > transform.position.x)
                force.x += -meleeForce.x;
            else
                force.x += meleeForce.x;
            force.y = meleeForce.y;

            // With meleeForce (4,2), strength 1.5 and the attacker on the left, the impulse is
            // (6,3).
            force = force * str;

            myRig.AddForce (force.x, force.y, 0, ForceMode.Impulse);
            Stun ();
        }
    }

    /// <summary>
    /// Turns the collider off and arms the countdown in Update that turns it back on; calling this
    /// again restarts the full time.
    /// </summary>
    public void DeactivateCollider ()
    {
        deactivateColliderClock = deactivateColliderTime;
        GetComponent<Collider> ().enabled = false;
    }

    void Stun ()
    {
        stunned = true;
        // A new stun replaces any remaining stun time with a fresh random value instead of adding
        // to it.
        stunClock = Random.Range (stunTimeRange.x, stunTimeRange.y);
        SfxInstancer.instance.SpawnSfx (hurtSounds [Random.Range (0, hurtSounds.Length)], transform, 1);
    }
}
