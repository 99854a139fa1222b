/*
 * Drives the game's behaviours end to end through the Game helper: load a scene or pass through
 * the select screen with Game.Play, set input axes, run 1/30 s frames, then assert on components
 * found in the scene. Every test here begins in Game.Load, which calls Engine.Reset, so nothing
 * carries over between tests. Frame counts follow Game.Run, which runs one frame per dt while
 * below seconds minus half a frame, so Run(0.5f) is 15 frames and Run(0.1f) is 3; Game.Hold adds
 * one released frame after the held ones.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// one test for each thing the game does, through the scenes as they join the scripts
public class PlayTests
{
    const float dt = Game.dt;

    [Fact]
    public void SoundEffectPlaysAtItsTransformFollowsItAndEnds ()
    {
        Game.Load (1);
        Assert.True (SfxInstancer.instance != null);
        Transform target = new GameObject ("target").transform;
        target.position = new Vector3 (3, 1, 0);
        // 4410 samples at 44100 Hz make a 0.1 s clip, so after the 1 + 3 frames run below (about
        // 0.13 s) the instance must have removed itself.
        AudioClip clip = AudioClip.Create ("clip", 4410, 1, 44100, false);
        SfxInstancer.instance.SpawnSfx (new[] { clip, clip }, target, 0.6f);
        // Two clips are passed but exactly one instance is expected, with the clip, volume and
        // position taken from the call.
        AudioSource sound = Game.Sounds.Single ();
        Assert.Equal ((clip, 0.6f, true, 3f), (sound.clip, sound.volume, sound.isPlaying, sound.transform.position.x));
        target.position = new Vector3 (5, 1, 0);
        Game.Run (dt);
        Assert.Equal (5, sound.transform.position.x);
        Game.Run (0.1f);
        Assert.Empty (Game.All<sfxInstance> ());
    }

    [Fact]
    public void UpDownStepsTheClassOncePerPushAndJumpTogglesReady ()
    {
        Game.Load (0);
        PlayerSelect select = Game.One<PlayerManager> ().playerSelects [0];
        // The axis is set rather than held so the first frame alone shows the switch sound; the
        // following Hold keeps the same push going for two more frames.
        Engine.SetAxis ("KeyVer0", 1);
        Game.Run (dt);
        Assert.Equal (select.switchPlayer, Game.Sounds.Single ().clip);
        Game.Hold ("KeyVer0", 2 * dt);
        // Three frames of one unbroken push step the class only once, ending on wizard with the
        // matching sprite.
        Assert.Equal ((PlayerManager.characterClass.wizard, "wizard"), (select.myClass, select.GetComponent<SpriteRenderer> ().sprite.name));
        Game.Hold ("Jump0", 2 * dt);
        Assert.True (select.ready && select.mySheen.activeSelf);
        Assert.Contains (select.selectPlayer, Game.Sounds.Select (s => s.clip));
    }

    [Fact]
    public void StartFromAReadyPlayerLoadsMainWithThatPlayersClass ()
    {
        Game.Load (0);
        // Player 1 is readied; Start from player 0, who is not ready, must leave the select screen
        // in place.
        Game.Hold ("Jump1", dt);
        Game.Hold ("Start0", dt);
        Assert.Equal (0, Game.Scene);
        Game.Hold ("Start1", dt);
        Assert.Equal (1, Game.Scene);
        Player player = Game.One<Player> ();
        Assert.Equal ((1, "wizard"), (player.playerNum, player.gameObject.name));
        // Player 1 lands on the first instance point, not on one indexed by its player number.
        Assert.Equal (PlayerInstancer.instance.instancePoints [0].position.x, player.transform.position.x);
    }

    [Fact]
    public void StickMovesUpToMaxSpeedAndJumpRisesFromTheRaft ()
    {
        Game.Play (0);
        Player player = Game.One<Player> ();
        Rigidbody body = player.GetComponent<Rigidbody> ();
        Engine.SetAxis ("Horizontal0", -1);
        Game.Run (0.5f);
        // After 15 frames the speed sits at the cap of 5, with a margin of one frame at 40
        // units/s² (about 6.33).
        Assert.InRange (body.velocity.x, -5 - 40 * dt, -5);
        Assert.True (player.myAnim.GetBool ("Moving") && player.mySprite.localScale.x == -1 && player.myMeleeTrigger.transform.position.x < player.transform.position.x);
        Engine.SetAxis ("Horizontal0", 0);
        // The faked raft contact is what grounds the player; without it the jump below would give
        // no lift.
        Game.OnRaft (player, "OnCollisionStay");
        Engine.SetAxis ("Jump0", 1);
        Game.Run (dt);
        Assert.True (body.velocity.y == 8 && !player.uppderDeckCol.enabled);
        Assert.Contains (Game.Sounds.Single ().clip, player.jumpSounds);
        Engine.SetAxis ("Jump0", 0);
        Game.Run (dt);
        // The second jump has no new raft contact, so a vertical speed of 0 shows no jump is
        // allowed in the air.
        body.velocity = new Vector3 ();
        Engine.SetAxis ("Jump0", 1);
        Game.Run (dt);
        Assert.Equal (0, body.velocity.y);
    }

    [Fact]
    public void HoldingMeleeChargesAndReleaseSwingsForAWhile ()
    {
        Game.Play (0);
        Player player = Game.One<Player> ();
        Engine.SetAxis ("Melee0", 1);
        Game.Run (0.5f);
        AudioSource charge = player.GetComponent<AudioSource> ();
        // Charging shows AttackVal 1 and a playing charge sound whose pitch has risen past 0.45 in
        // 0.5 s.
        Assert.True (player.myAnim.GetInteger ("AttackVal") == 1 && charge.isPlaying && charge.pitch > 0.45f);
        Engine.SetAxis ("Melee0", 0);
        Game.Run (dt);
        Assert.True (player.myAnim.GetInteger ("AttackVal") == 2 && player.myMeleeTrigger.enabled && !charge.isPlaying);
        // A 0.5 s hold yields swing strength 0.5.
        Assert.Equal (0.5f, player.myMeleeTrigger.GetComponent<MeleeTrigger> ().GetStrength (), 3);
        Engine.SetAxis ("Horizontal0", 1);
        Game.Run (0.3f);
        Assert.True (player.myMeleeTrigger.enabled);
        // The stick is pushed during the swing yet horizontal speed stays 0, so a swing holds the
        // player in place.
        Assert.Equal (0, player.GetComponent<Rigidbody> ().velocity.x);
        Game.Run (0.1f);
        // The swing ends after more than 10 and at most 13 frames from release (9 + 3 plus the
        // release frame), leaving AttackVal 3 and the trigger off.
        Assert.True (player.myAnim.GetInteger ("AttackVal") == 3 && !player.myMeleeTrigger.enabled);
    }

    [Fact]
    public void ChargedMissileFliesAlongTheStickAndExplodesOnContact ()
    {
        Game.Play (1);
        Player player = Game.One<Player> ();
        Engine.SetAxis ("Shoot1", 1);
        Game.Run (0.4f);
        Assert.Equal (1, player.myAnim.GetInteger ("AttackInt"));
        Engine.SetAxis ("Shoot1", 0);
        // The stick is set on the release frame, so the launch direction is read as the missile
        // leaves: straight up here.
        Engine.SetAxis ("Vertical1", 1);
        Game.Run (dt);
        Missile missile = Game.One<Missile> ();
        Rigidbody body = missile.GetComponent<Rigidbody> ();
        Assert.Equal (0, body.velocity.x, 3);
        Assert.Equal (6, body.velocity.y, 3);
        Assert.Equal (0.8f, missile.strength, 3);
        Game.Run (dt);
        AudioSource sound = Game.Sounds.Single ();
        // The launch sound comes from the weak clip set, with volume equal to the missile's 0.8
        // strength.
        Assert.True (missile.weakFireBallClips.Contains (sound.clip) && sound.volume == 0.8f);
        Game.OnRaft (missile, "OnCollisionEnter");
        Game.Run (dt);
        Explosion explosion = Game.One<Explosion> ();
        Assert.Equal (0.8f, explosion.strength, 3);
        // The explosion inherits the missile's strength and also uses it as its scale.
        Assert.Equal (0.8f, explosion.transform.localScale.x, 3);
        Assert.Empty (Game.All<Missile> ());
        Game.Run (0.4f);
        Assert.Empty (Game.All<Explosion> ());
    }

    [Fact]
    public void EnemyWalksTheRaftAndAMeleeHitKnocksItAwayAndStunsIt ()
    {
        Game.Play (0);
        // 1.1 s is enough for the first enemy to appear; the melee hold that follows charges to
        // strength 0.5 and swings.
        Game.Run (1.1f);
        Player player = Game.One<Player> ();
        Game.Hold ("Melee0", 0.5f);
        Enemy enemy = Game.One<Enemy> ();
        Rigidbody body = enemy.GetComponent<Rigidbody> ();
        enemy.transform.position = new Vector3 (0, 1, 0);
        body.velocity = new Vector3 ();
        Game.OnRaft (enemy, "OnCollisionEnter");
        Game.Run (dt);
        // One frame on the raft from rest gives a velocity of -speed × dt, so the enemy walks left
        // from x 0.
        Assert.Equal (-enemy.speed * dt, body.velocity.x, 4);
        enemy.gameObject.SendMessage ("OnTriggerEnter", player.myMeleeTrigger);
        // The hit adds meleeForce scaled by the 0.5 swing strength on top of the walking velocity.
        Assert.Equal (-enemy.speed * dt + enemy.meleeForce.x * 0.5f, body.velocity.x, 2);
        Assert.Equal (enemy.meleeForce.y * 0.5f, body.velocity.y, 2);
        Assert.Contains (Game.Sounds, s => enemy.hurtSounds.Contains (s.clip));
        float x = body.velocity.x;
        Game.Run (dt);
        // Velocity is unchanged a frame later, so a stunned enemy no longer adds its walking
        // speed.
        Assert.Equal (x, body.velocity.x);
        Assert.True (enemy.myPsTrail.isPlaying && !enemy.uppderDeckCol.enabled);
    }

    [Fact]
    public void SpawnersEjectEnemiesInWavesUntilTheWinScreen ()
    {
        Game.Load (1);
        SpawnMaster master = Game.One<SpawnMaster> ();
        // Frame totals after Load: 33 (1.1 s), 297 (9.9 s), 531 (17.7 s), 549 (18.3 s); the win
        // screen must come between the last two.
        Game.Run (1.1f);
        Rigidbody enemy = Game.One<Enemy> ().GetComponent<Rigidbody> ();
        Assert.True (enemy.velocity.x > 0 && enemy.velocity.y > 0);
        Game.Run (8.8f);
        Assert.Equal (1, master.waveNumber);
        Game.Run (7.8f);
        Assert.Equal (1, Game.Scene);
        Game.Run (0.6f);
        Assert.Equal (2, Game.Scene);
    }

    [Fact]
    public void RaftBelowDieAtDrownsAndTheLoseScreenComesSevenSecondsLater ()
    {
        Game.Load (1);
        Raft raft = Game.One<Raft> ();
        // At y -2.5 the raft counts as drowned; the graphics are expected to follow it down to the
        // same height.
        raft.transform.position = new Vector3 (0, -2.5f, 0);
        Game.Run (dt);
        Assert.Equal (raft.drowningSound, Game.Sounds.Single ().clip);
        Assert.False (raft.GetComponent<Collider> ().enabled);
        Assert.Equal (-2.5f, Game.One<RaftGraphics> ().transform.position.y);
        Game.Run (6.9f);
        Assert.Equal (1, Game.Scene);
        // The lose screen arrives between about 6.93 s (6.9 s plus the first frame) and 7.13 s
        // after the drop.
        Game.Run (0.2f);
        Assert.Equal (3, Game.Scene);
    }

    [Fact]
    public void StartOnAnEndScreenGoesBackToANewSelectScreen ()
    {
        Game.Load (3);
        SfxInstancer old = SfxInstancer.instance;
        Game.Hold ("Start1", dt);
        Assert.Equal (0, Game.Scene);
        // Unity's equality reports the destroyed singleton as null, and the new select screen
        // brings exactly one fresh SfxInstancer that is the current instance.
        Assert.True (old == null && Game.One<SfxInstancer> () == SfxInstancer.instance);
    }

    [Fact]
    public void CloudsDriftLeftWithARandomShapeUntilPastSixty ()
    {
        Game.Load (1);
        Game.Run (2 * dt);
        Cloud cloud = Game.One<Cloud> ();
        float x = cloud.transform.position.x;
        Game.Run (dt);
        // One frame's step lies between -4dt and -2dt, so the drift speed is 2 to 4 units per
        // second to the left.
        Assert.InRange (cloud.transform.position.x - x, -4 * dt, -2 * dt);
        Assert.Contains (cloud.GetComponent<SpriteRenderer> ().sprite, cloud.cloudShapes);
        cloud.transform.position = new Vector3 (-59.99f, 12, 0);
        Game.Run (dt);
        // From -59.99 one frame of leftward drift passes -60, and the cloud must be destroyed;
        // Unity's overloaded equality reports it as null.
        Assert.True (cloud == null);
    }

    [Fact]
    public void BackgroundSwaysBySineOfItsClock ()
    {
        Game.Load (1);
        Game.Run (1);
        BackgroundOscilator background = Game.One<BackgroundOscilator> ();
        // Load plus Run(1) is 31 frames in scene 1, yet the expected clock is 29 frames; after 90
        // more frames it reads 119, so it stays two frames behind.
        Assert.Equal (Mathf.Sin (29 * dt * background.cycle) * background.amp, background.transform.position.x, 3);
        Game.Run (3);
        Assert.Equal (Mathf.Sin (119 * dt * background.cycle) * background.amp, background.transform.position.x, 3);
    }

    [Fact]
    public void WaveBridgeJoinsEachChunkToTheOneBeforeAndBobsTheFirst ()
    {
        Game.Load (1);
        Game.Run (0.5f);
        WaveController waves = Game.One<WaveController> ();
        SpringJoint[] chunks = Game.All<SpringJoint> ();
        Assert.Equal (waves.waveChunkAmount, chunks.Length);
        for (int i = 1; i < chunks.Length; i++) {
            Assert.True (chunks [i].connectedBody == chunks [i - 1].GetComponent<Rigidbody> ());
            Assert.Equal (waves.waveChunkDist, chunks [i].transform.position.x - chunks [i - 1].transform.position.x);
        }
        RigidbodyConstraints frozen = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
        // Both the first chunk and the tenth are fully frozen, which also means at least ten
        // chunks exist.
        Assert.Equal ((frozen, frozen), (chunks [0].GetComponent<Rigidbody> ().constraints, chunks [9].GetComponent<Rigidbody> ().constraints));
        // 16 frames have run in scene 1, and the first chunk's height matches 15 frames of time
        // divided by cycle.
        Assert.Equal (Mathf.Sin (15 * dt / waves.cycle) * waves.amplitude, chunks [0].transform.position.y, 3);
        waves.cycle = 2;
        Game.Run (3);
        // With cycle changed to 2, height is total time over the new cycle (105 frames / 2), not a
        // phase built up under the old value.
        Assert.Equal (Mathf.Sin (105 * dt / waves.cycle) * waves.amplitude, chunks [0].transform.position.y, 3);
    }

    [Fact]
    public void WhateverEntersTheOceanFloorIsRemoved ()
    {
        Game.Play (0);
        // Calls the trigger callback directly with the player's collider, as physics would on
        // entry.
        Game.One<OceanFloor> ().gameObject.SendMessage ("OnTriggerEnter", Game.One<Player> ().GetComponent<Collider> ());
        Game.Run (dt);
        Assert.Empty (Game.All<Player> ());
    }

    [Fact]
    public void CharacterTestSceneLoadsTheSelectScreen ()
    {
        Game.Load (2);
        // The component is added by hand to a loaded scene 2, and one frame later scene 0 is
        // active.
        new GameObject ("characterTest").AddComponent<CharacterTest> ();
        Game.Run (dt);
        Assert.Equal (0, Game.Scene);
    }

    [Fact]
    public void JoystickTestSitsAtItsOriginPlusTheStick ()
    {
        Game.Load (0);
        Transform joystick = new GameObject ("joystickTest").transform;
        joystick.position = new Vector3 (1, 2, 3);
        joystick.gameObject.AddComponent<JoystickTest> ();
        Engine.SetAxis ("Horizontal0", 0.5f);
        Engine.SetAxis ("Vertical0", -1);
        Game.Run (2 * dt);
        // The expected position (1.5, 1, 3) is the origin (1, 2, 3) plus the stick (0.5, -1) in x
        // and y, with z unchanged.
        Assert.Equal ((1.5f, 1f, 3f), (joystick.position.x, joystick.position.y, joystick.position.z));
    }
}
