/*
 * Drives one player character from input axes whose names end in playerNum, so several players can
 * share this script. Each frame, Update reads the stick axes, falling back to the keyboard axes.
 * Unless a melee swing has locked movement, it then turns the sprite and melee trigger, pushes the
 * rigidbody sideways, runs a held jump whose height depends on how long it is held, and switches
 * the upper-deck collider off or on. After that it runs one of two attack state machines: melee
 * when missilePrefab is unset, and charged missiles otherwise. Both share chargingAttack, which
 * lowers the speed cap while an attack charges, and touching the ground in OnCollisionStay re-arms
 * the jump.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public int playerNum;
    public float playerSpeed;
    public float maxSpeed, chargingAttackSpeed;
    Rigidbody myRig;
    public float jumpForce;
    public float jumpTime;
    float jumpClock;
    /// <summary>
    /// Set by ground contact and cleared when jump is released, so a jump can only start or
    /// continue after touching a Ground or UpperDeck surface.
    /// </summary>
    bool canJump;
    bool jumping;
    public GameObject missilePrefab;
    public float missileChargeTime;
    float missileChargeClock;
    public float missileWaitTime;
    float missileWaitClock;
    public float missileSpeed, minMissileSpeed;
    /// <summary>
    /// Last facing, 1 or -1, and 0 until a direction is first pressed; used as the missile aim when
    /// no axis is held.
    /// </summary>
    float defaultDir;
    public Collider myMeleeTrigger;
    /// <summary>
    /// Horizontal offset from the player to the melee trigger, taken once in Start; its sign is
    /// applied either way to mirror the trigger when facing changes.
    /// </summary>
    float meleeTriggerDist;
    public float meleeUpTime;
    public float meleeWaitTime;
    public float meleeMaxChargeTime;
    /// <summary>
    /// Seconds added to the melee active time per unit of charge strength.
    /// </summary>
    public float chargeHoldValue;
    float meleeChargeClock, meleeWaitClock, meleeUpClock;
    public Transform mySprite;
    bool disableMovement;
    bool chargingAttack;
    public Collider uppderDeckCol;
    float descendActivationClock, descendActivationTime = 0.3f;
    public Animator myAnim;
    public AudioClip[] attackSounds;
    public AudioClip[] jumpSounds;
    /// <summary>
    /// Charge fraction above which an attack plays a sound.
    /// </summary>
    public float attackStrengthCuttoff;
    AudioSource chargeAudio;
    // Use this for initialization

    void Start ()
    {
        chargeAudio = GetComponent<AudioSource>();

        myRig = GetComponent<Rigidbody>();
        // Example: with the player at x 0 and the trigger at x 1 this is -1, so facing right puts
        // the trigger at 1 and facing left puts it at -1.
        meleeTriggerDist = transform.position.x - myMeleeTrigger.transform.position.x;
    }
	
    // Update is called once per frame
    void Update ()
    {
        //gets the ax
        float hAxis = Input.GetAxis ("Horizontal" + playerNum);
        float vAxis = Input.GetAxis("Vertical" + playerNum);
        // Keyboard axes are read only when both stick axes are exactly zero.
        if (hAxis == 0 && vAxis == 0)
        {
            hAxis = Input.GetAxis("KeyHor" + playerNum);
            vAxis = Input.GetAxis("KeyVer" + playerNum);
        }

        // Skipped entirely while a melee swing is active, so the character can neither turn, move
        // nor jump during it.
        if (!disableMovement)
        {
            //sets the melee position
            Vector3 trigPos = myMeleeTrigger.transform.position;
            if (hAxis > 0)
            {
                defaultDir = 1;
                trigPos.x = transform.position.x - meleeTriggerDist;
                mySprite.localScale = new Vector3(1, 1, 1);
                myAnim.SetBool("Moving", true);
            }
            else if (hAxis < 0)
            {
                defaultDir = -1;
                trigPos.x = transform.position.x + meleeTriggerDist;
                mySprite.localScale = new Vector3(-1, 1, 1);
                myAnim.SetBool("Moving", true);

            }
            else
                myAnim.SetBool("Moving", false);

            myMeleeTrigger.transform.position = trigPos;

            // While an attack charges, the lower chargingAttackSpeed cap replaces maxSpeed.
            if (!chargingAttack)
            {
                // Force is withheld only when the body is already past the cap and the input
                // pushes further the same way; pushing against the motion always applies force.
                if (myRig.velocity.x > maxSpeed && hAxis > 0)
                { }
                else if (myRig.velocity.x < -maxSpeed && hAxis < 0)
                { }
                else
                    myRig.AddForce(hAxis * playerSpeed, 0, 0);
            }
            else
            {
                if (myRig.velocity.x > chargingAttackSpeed && hAxis > 0)
                { }
                else if (myRig.velocity.x < -chargingAttackSpeed && hAxis < 0)
                { }
                else
                    myRig.AddForce(hAxis * playerSpeed, 0, 0);

            }

            //jump logic
            if (Input.GetAxis ("Jump" + playerNum) > 0) {
                // Holding jump overwrites vertical velocity with jumpForce every frame until
                // jumpTime has passed, so a longer hold gives a higher jump; the sound plays only
                // on the first frame.
                if (jumpClock < jumpTime && canJump) {
                    if (jumpClock == 0)
                        SfxInstancer.instance.SpawnSfx(jumpSounds, transform, 1);
                    jumping = true;
                    myRig.velocity = new Vector3 (myRig.velocity.x, jumpForce, 0);
                    jumpClock += Time.deltaTime;

                }
            } else {
                // Releasing jump disarms it until the next ground contact, so pressing again in
                // mid-air cannot start another jump.
                canJump = false;
                jumpClock = 0;
                jumping = false;
            }

            // The deck collider is off while rising, so the player passes up through it from
            // below.
            if (myRig.velocity.y > 0.1f && jumping) {
                uppderDeckCol.enabled = false;
            } else {
                // Holding down for longer than descendActivationTime drops the player through the
                // deck; once the collider is off, it only comes back when vertical input is zero
                // or positive.
                if (vAxis < 0) {
                    descendActivationClock += Time.deltaTime;
                    if (descendActivationClock > descendActivationTime)
                        uppderDeckCol.enabled = false;
                }
                if (vAxis >= 0) {
                    uppderDeckCol.enabled = true;
                    descendActivationClock = 0;
                }
            }
        }

        //attack buttons
        if (missilePrefab == null) {
            // Melee states are checked in order: swing active, cooldown, charging while held, then
            // release.
            if (myMeleeTrigger.enabled) {
                meleeUpClock -= Time.deltaTime;
                // When the swing ends, movement returns and the cooldown starts.
                if (meleeUpClock <= 0) {
                    myMeleeTrigger.enabled = false;
                    disableMovement = false;
                    chargingAttack = false;
                    myAnim.SetInteger("AttackVal", 3);
                    meleeWaitClock = meleeWaitTime;
                }
            }
            else if (meleeWaitClock >= 0) {
                // The cooldown runs while the clock is not negative, so it lasts one frame past
                // zero.
                meleeWaitClock -= Time.deltaTime;
            } else if (Input.GetAxis("Melee" + playerNum) > 0)
            {
                meleeChargeClock += Time.deltaTime;
                // Only the first held frame starts the charge animation and sound.
                if (!chargingAttack)
                {
                    myAnim.SetInteger("AttackVal", 1);
                    chargeAudio.Play();
                }

                if (meleeChargeClock > meleeMaxChargeTime)
                {
                    meleeChargeClock = meleeMaxChargeTime;
                }

                // Pitch rises with the charge and reaches 1 at full charge.
                chargeAudio.pitch = meleeChargeClock / meleeMaxChargeTime;
                chargingAttack = true;
            }
            else if (meleeChargeClock > 0)
            {
                if (meleeChargeClock > meleeMaxChargeTime)
                    meleeChargeClock = meleeMaxChargeTime;

                chargeAudio.Stop();
                myAnim.SetInteger("AttackVal", 2);

                float strength = meleeChargeClock / meleeMaxChargeTime;

                if(strength > attackStrengthCuttoff)
                    SfxInstancer.instance.SpawnSfx(attackSounds, transform, 1);

                // Example: meleeUpTime 0.2, chargeHoldValue 0.5 and a full charge give a swing of
                // 0.7 seconds.
                meleeUpClock = meleeUpTime + strength * chargeHoldValue;
                myMeleeTrigger.enabled = true;
                // chargingAttack stays true until the swing ends, keeping the lower speed cap.
                disableMovement = true;
                myMeleeTrigger.GetComponent<MeleeTrigger>().SetStrength(strength);

                meleeChargeClock = 0;
            }
        }
        else
        {
            // chargingAttack stays set from the first charged frame until this cooldown runs out.
            if (missileWaitClock > 0)
            {
                missileWaitClock -= Time.deltaTime;
                if (missileWaitClock <= 0)
                {
                    myAnim.SetInteger ("AttackInt", 0);
                    chargingAttack = false;
                }
            }
            if (Input.GetAxis("Shoot" + playerNum) > 0 && missileWaitClock <= 0)
            {
                
                if (missileChargeClock <= 0)
                {
                    myAnim.SetInteger ("AttackInt", 1);
                    chargingAttack = true;
                    chargeAudio.Play();
                }

                // The clock can pass missileChargeTime by one frame before it is clamped, so pitch
                // and strength may briefly exceed 1.
                if (missileChargeClock <= missileChargeTime)
                    missileChargeClock += Time.deltaTime;
                else
                    missileChargeClock = missileChargeTime;

                chargeAudio.pitch = missileChargeClock / missileChargeTime;

            }
            else if (missileChargeClock > 0)
            {
                chargeAudio.Stop();
                missileWaitClock = missileWaitTime;
                // With no aim input the shot follows the last facing; if no facing was ever set,
                // Atan2(0, 0) gives 0 and the shot goes right.
                if (hAxis == 0 && vAxis == 0)
                    hAxis = defaultDir;

                myAnim.SetInteger("AttackInt", 2);
                // Example: hAxis -1 and vAxis 0 give pi, so the missile is turned 180 degrees and
                // fired left.
                float spawnAngle = Mathf.Atan2(vAxis, hAxis);
                GameObject missile = Instantiate(missilePrefab, transform.position, Quaternion.identity);
                missile.transform.Rotate(0, 0, spawnAngle * Mathf.Rad2Deg);

                float strength = missileChargeClock / missileChargeTime;
                if (strength > attackStrengthCuttoff)
                    SfxInstancer.instance.SpawnSfx(attackSounds, transform, 1);

                // minMissileSpeed is a floor on the charge fraction, applied after the sound
                // check; for example, a 0.2 charge with a floor of 0.5 fires at half missileSpeed
                // and scales the missile's strength by 0.5.
                strength = strength < minMissileSpeed ? minMissileSpeed : strength;
                // VelocityChange ignores the missile's mass, so its speed is missileSpeed times
                // strength.
                missile.GetComponent<Rigidbody>().AddForce(
                    Mathf.Cos(spawnAngle) * missileSpeed * strength,
                    Mathf.Sin(spawnAngle) * missileSpeed * strength,
                    0, ForceMode.VelocityChange);

                missile.GetComponent<Missile>().strength *= strength;
                missileChargeClock = 0;
            }
        }

    }


    /// <summary>
    /// Public, so other components can re-arm the jump.
    /// </summary>
    public void CanJump()
    {
        canJump = true;
    }

    /// <summary>
    /// Called every physics step while in contact, so the jump stays armed while the player stands
    /// on a tagged surface.
    /// </summary>
    void OnCollisionStay (Collision other)
    {
        if (other.collider.tag == "Ground" || other.collider.tag == "UpperDeck")
            CanJump ();
    }

}
