/*
 * Checks the edge cases behind play: wrapping and locking on the select screen, spawning only once
 * per game, charge limits, swing strength floors and tiers, missile defaults, and how enemies turn
 * and react to explosions and missiles. Tests use the same Game helper and frame counts as the
 * play tests, and each Hold is a separate push because Hold releases the axis and runs one more
 * frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// the rules and branches that the game's play rests on
public class RuleTests
{
    const float dt = Game.dt;

    [Fact]
    public void SelectWrapsBothWaysAndIgnoresUpDownWhileReady ()
    {
        Game.Load (0);
        PlayerSelect select = Game.One<PlayerManager> ().playerSelects [0];
        Game.Hold ("Vertical0", dt, -1);
        Assert.Equal (PlayerManager.characterClass.monk, select.myClass);
        Game.Hold ("Vertical0", dt);
        // Down from the start gives monk, and one push up goes back to knight, so the order wraps
        // at that end.
        Assert.Equal (PlayerManager.characterClass.knight, select.myClass);
        Game.Hold ("Jump0", dt);
        Game.Hold ("Vertical0", dt);
        Assert.Equal (PlayerManager.characterClass.knight, select.myClass);
        Game.Hold ("Jump0", dt);
        Assert.False (select.ready || select.mySheen.activeSelf);
    }

    [Fact]
    public void StartWithNobodyReadyStaysAndEachGameSpawnsEachReadyPlayerOnce ()
    {
        Game.Load (0);
        Game.Hold ("Start0", dt);
        Assert.Equal (0, Game.Scene);
        Game.Hold ("Jump0", dt);
        Game.Hold ("Start0", dt);
        // Loading the main scene directly must spawn nobody, since players come only from the
        // select screen's Start.
        UnityEngine.SceneManagement.SceneManager.LoadScene (2);
        Game.Run (dt);
        Assert.Empty (Game.All<Player> ());
        Game.Hold ("Start0", dt);
        Game.Hold ("Jump0", dt);
        Game.Hold ("Start0", dt);
        // The second round yields exactly one player, so the first game's ready player is not
        // spawned again.
        Assert.Single (Game.All<Player> ());
    }

    [Fact]
    public void ChargingCapsSpeedLowerAndHoldingDownDropsThroughTheUpperDeck ()
    {
        Game.Play (0);
        Player player = Game.One<Player> ();
        Engine.SetAxis ("Melee0", 1);
        Game.Hold ("Horizontal0", 0.5f);
        // Melee stays held, so while charging the speed caps near 2 instead of 5, with one frame's
        // margin at 40 units/s².
        Assert.InRange (player.GetComponent<Rigidbody> ().velocity.x, 2, 2 + 40 * dt);
        Engine.SetAxis ("KeyVer0", -1);
        Game.Run (0.27f);
        // Run(0.27f) is 8 frames and Run(0.1f) is 3 more, so holding down disables the upper deck
        // collider after 8 to 11 frames.
        Assert.True (player.uppderDeckCol.enabled);
        Game.Run (0.1f);
        Assert.False (player.uppderDeckCol.enabled);
    }

    [Fact]
    public void SwingStrengthHasAFloorThreeSoundTiersAndAWaitBetweenSwings ()
    {
        Game.Play (0);
        Player player = Game.One<Player> ();
        MeleeTrigger trigger = player.myMeleeTrigger.GetComponent<MeleeTrigger> ();
        // Each tuple is hold time, expected strength and expected volume: one frame floors at 0.2,
        // and the volume steps through three tiers, 0.6, 0.8 and 1.
        foreach ((float hold, float strength, float volume) in new[] { (dt, 0.2f, 0.6f), (0.5f, 0.5f, 0.8f), (1.2f, 1f, 1f) }) {
            Game.Hold ("Melee0", hold);
            Assert.Equal (strength, trigger.GetStrength (), 2);
            // Assumes the newest sound instance comes last in Game.Sounds.
            Assert.Equal (volume, Game.Sounds.Last ().volume);
            Game.Run (1);
        }
        Game.Hold ("Melee0", dt);
        while (player.myMeleeTrigger.enabled)
            Game.Run (dt);
        Engine.SetAxis ("Melee0", 1);
        Game.Run (0.2f);
        // Right after a swing ends, holding melee leaves AttackVal at 3 for 0.2 s; only after 0.4
        // s does a new charge start.
        Assert.Equal (3, player.myAnim.GetInteger ("AttackVal"));
        Game.Run (0.2f);
        Assert.Equal (1, player.myAnim.GetInteger ("AttackVal"));
    }

    [Fact]
    public void IdleMissileGoesTheFacingWayAndNeverSlowerThanTheMinimum ()
    {
        Game.Play (1);
        Game.Hold ("Horizontal1", dt, -1);
        Game.Hold ("Shoot1", dt);
        Rigidbody body = Game.One<Missile> ().GetComponent<Rigidbody> ();
        // Facing left with the stick released, a one-frame shot flies at 15 × 0.3 = 4.5 to the
        // left, 0.3 being the lowest strength.
        Assert.Equal (-15 * 0.3f, body.velocity.x, 3);
        Assert.Equal (0, body.velocity.y, 3);
    }

    [Fact]
    public void EnemyTurnsAtTheRaftsEndsAndIsThrownByExplosionsAndMissiles ()
    {
        Game.Load (1);
        Game.Run (1.1f);
        Enemy enemy = Game.One<Enemy> ();
        Rigidbody body = enemy.GetComponent<Rigidbody> ();
        Collider collider = enemy.GetComponent<Collider> ();
        Game.OnRaft (enemy, "OnCollisionEnter");
        foreach (float x in new[] { enemy.xMin - 0.5f, enemy.xMax + 0.5f }) {
            enemy.transform.position = new Vector3 (x, 1, 0);
            body.velocity = new Vector3 ();
            Game.Run (2 * dt);
            // Half a unit past either end, two frames are enough for the enemy to head back the
            // other way.
            Assert.Equal (-System.Math.Sign (x), System.Math.Sign (body.velocity.x));
        }
        GameObject missile = PlayerInstancer.instance.wizard.GetComponent<Player> ().missilePrefab;
        GameObject explosion = Object.Instantiate (missile.GetComponent<Missile> ().explosion, enemy.transform.position + new Vector3 (1, 0, 0), Quaternion.identity);
        explosion.GetComponent<Explosion> ().strength = 1;
        body.velocity = new Vector3 ();
        enemy.gameObject.SendMessage ("OnTriggerEnter", explosion.GetComponent<Collider> ());
        // An explosion 1 unit to its right at strength 1 throws the enemy left by
        // throwUpForceRange.x and up by throwUpForceRange.y, and turns its collider off.
        Assert.True (body.velocity.x == -enemy.throwUpForceRange.x && body.velocity.y == enemy.throwUpForceRange.y && !collider.enabled);
        Game.Run (0.4f);
        Assert.False (collider.enabled);
        Game.Run (0.2f);
        // The collider comes back between 12 and 18 frames (0.4 to 0.6 s) after the throw.
        Assert.True (collider.enabled);
        body.velocity = new Vector3 ();
        Collider hit = Object.Instantiate (missile, new Vector3 (), Quaternion.identity).GetComponent<Collider> ();
        enemy.gameObject.SendMessage ("OnCollisionEnter", new Collision (hit));
        // A missile contact throws it up between twice throwUpForceRange.x and twice
        // throwUpForceRange.y.
        Assert.InRange (body.velocity.y, enemy.throwUpForceRange.x * 2, enemy.throwUpForceRange.y * 2);
    }
}
