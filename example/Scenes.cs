/*
 * Builds every scene in code. Register lists the builders in build order, so select is index 0 and
 * main is 1, while win and lose share one builder and differ only in scene name. Make and Prefab
 * create positioned, tagged objects; a prefab stays inactive and outlives scene loads, and scripts
 * copy it through the reference fields set here. Clip, Clips and Sprites make placeholder assets.
 * Game's numbers fit the host's physics in Program, such as the raft deck and the ocean floor at y
 * -10.
 */
using UnityEngine;

// The scenes in build order, each with the objects and prefabs that it holds in the editor.
// A blank Sprite and a short AudioClip stand for art and sound.
public static class Scenes
{
    public static void Register ()
    {
        Engine.AddScene ("select", Select);
        Engine.AddScene ("main", Game);
        Engine.AddScene ("win", End);
        Engine.AddScene ("lose", End);
    }

    /// <summary>
    /// Sets the position before the parent, and the parent setter keeps world position, so x and y
    /// are world coordinates: a sheen made at -3 under a select at -3 has local offset 0.
    /// </summary>
    static GameObject Make (string name, float x = 0, float y = 0, string tag = "Untagged", Transform parent = null)
    {
        GameObject g = new GameObject (name) { tag = tag };
        g.transform.position = new Vector3 (x, y, 0);
        g.transform.parent = parent;
        return g;
    }

    /// <summary>
    /// Built at the origin and marked as a prefab, so neither it nor its children are found or
    /// updated, and it survives every scene load; Instantiate makes an active copy.
    /// </summary>
    static GameObject Prefab (string name, string tag = "Untagged")
    {
        GameObject g = Make (name, 0, 0, tag);
        Engine.Prefab (g);
        return g;
    }

    /// <summary>
    /// 4410 samples at 44100 Hz make a 0.1 s clip; the hero's charge clip passes 44100 samples for
    /// one second.
    /// </summary>
    static AudioClip Clip (string name, int samples = 4410) => AudioClip.Create (name, samples, 1, 44100, false);

    static AudioClip[] Clips (string name) => new[] { Clip (name + "0"), Clip (name + "1") };

    static Sprite[] Sprites (params string[] names) => System.Array.ConvertAll (names, n => new Sprite { name = n });

    static void Select ()
    {
        GameObject sfx = Prefab ("sfx");
        sfx.AddComponent<AudioSource> ();
        sfx.AddComponent<sfxInstance> ();
        Make ("sfxInstancer").AddComponent<SfxInstancer> ().sfxPrefab = sfx;

        PlayerManager manager = Make ("playerManager").AddComponent<PlayerManager> ();
        manager.playerSelects = new PlayerSelect[2];
        for (int i = 0; i < 2; i++) {
            // The two selects sit at x -3 and 3; each starts on class value i and gets the four
            // sprites in the order knight, wizard, rouge, monk.
            GameObject g = Make ("playerSelect" + i, i * 6 - 3);
            g.AddComponent<SpriteRenderer> ();
            PlayerSelect s = manager.playerSelects [i] = g.AddComponent<PlayerSelect> ();
            s.playerNum = i;
            s.myClass = (PlayerManager.characterClass)i;
            s.mySprites = Sprites ("knight", "wizard", "rouge", "monk");
            s.selectPlayer = Clip ("select");
            s.unselectPlayer = Clip ("unselect");
            s.switchPlayer = Clip ("switch");
            s.mySheen = Make ("sheen", i * 6 - 3, 0, "Untagged", g.transform);
            s.mySheen.SetActive (false);
        }
    }

    static void Game ()
    {
        GameObject explosion = Prefab ("explosion", "Explosion");
        explosion.AddComponent<Collider> ();
        explosion.AddComponent<Explosion> ().length = 0.4f;
        GameObject missile = Prefab ("missile", "Missile");
        missile.AddComponent<Rigidbody> ();
        missile.AddComponent<Collider> ();
        Missile m = missile.AddComponent<Missile> ();
        m.strength = 2;
        // The explosion prefab lies outside the missile's hierarchy, so Instantiate leaves this
        // field on copies pointing at the prefab itself.
        m.explosion = explosion;
        m.weakFireBallClips = Clips ("weakFireBall");
        m.strongFireBallClips = Clips ("strongFireBall");
        m.fireBallCutoff = 1;

        PlayerInstancer instancer = Make ("playerInstancer").AddComponent<PlayerInstancer> ();
        // Spawn points at y 1 match the deck top that Program's physics sets one unit above a raft
        // at y 0.
        instancer.instancePoints = new[] { Make ("instancePoint0", -2, 1).transform, Make ("instancePoint1", 2, 1).transform };
        instancer.knight = Hero ("knight", null);
        // Only the wizard gets the missile prefab; the other heroes' missilePrefab is null.
        instancer.wizard = Hero ("wizard", missile);
        instancer.rouge = Hero ("rouge", null);
        instancer.monk = Hero ("monk", null);

        GameObject enemy = Prefab ("enemy", "Enemy");
        enemy.AddComponent<Rigidbody> ();
        enemy.AddComponent<Collider> ();
        Enemy e = enemy.AddComponent<Enemy> ();
        e.xMin = -4;
        e.xMax = 4;
        e.speed = 10;
        e.randomDirTimeRange = new Vector2 (1, 3);
        e.deactivateColliderTime = 0.5f;
        e.throwUpForceRange = new Vector2 (4, 8);
        e.meleeForce = new Vector2 (8, 5);
        e.stunTimeRange = new Vector2 (0.5f, 1);
        e.uppderDeckCol = Make ("upperDeckCollider", 0, 0, "Untagged", enemy.transform).AddComponent<Collider> ();
        e.hurtSounds = Clips ("hurt");
        e.myPsTrail = Make ("trail", 0, 0, "Untagged", enemy.transform).AddComponent<ParticleSystem> ();
        e.trailCutoff = 3;

        SpawnMaster master = Make ("spawnMaster").AddComponent<SpawnMaster> ();
        master.enemySpawns = new EnemySpawner[2];
        for (int i = 0; i < 2; i++) {
            GameObject g = Make ("enemySpawner" + i, i * 20 - 10, -1);
            // Spawners sit at (-10, -1) and (10, -1), turned -40 and 40 degrees about z, and start
            // their spawnClock at 1 and 2.
            g.transform.rotation = Quaternion.Euler (0, 0, i * 80 - 40);
            EnemySpawner s = master.enemySpawns [i] = g.AddComponent<EnemySpawner> ();
            s.enemies = new[] { enemy };
            s.spawnTimeRange = new Vector2 (2, 4);
            s.spawnClock = 1 + i;
            s.ejectionForceRange = new Vector2 (12, 13);
        }
        master.waveDuration = new float[] { 6, 6 };
        master.waveStartIntensity = new float[] { 0, 0.5f };
        master.waveIncIntensity = new float[] { 0.05f, 0.1f };
        master.pauseDuration = new float[] { 3, 3 };

        GameObject raft = Make ("raft", 0, 0, "Ground");
        raft.AddComponent<Collider> ();
        Raft r = raft.AddComponent<Raft> ();
        r.dieAt = -2;
        r.drowningSound = Clip ("drowning");
        // A child at world y 3 with tag UpperDeck, three units above the raft, carrying its own
        // collider.
        Make ("upperDeck", 0, 3, "UpperDeck", raft.transform).AddComponent<Collider> ();
        Make ("raftGraphics").AddComponent<RaftGraphics> ().raft = raft.transform;

        // The floor's y matches the -10 below which Program sends OceanFloor its trigger.
        GameObject floor = Make ("oceanFloor", 0, -10);
        floor.AddComponent<Collider> ();
        floor.AddComponent<OceanFloor> ();

        GameObject cloud = Prefab ("cloud");
        cloud.AddComponent<SpriteRenderer> ();
        Cloud c = cloud.AddComponent<Cloud> ();
        c.cloudShapes = Sprites ("cloud0", "cloud1", "cloud2");
        c.speedRange = new Vector2 (-4, -2);
        CloudSpawner clouds = Make ("cloudSpawner", 40, 12).AddComponent<CloudSpawner> ();
        clouds.spawnRange = new Vector2 (3, 6);
        clouds.cloud = cloud;

        BackgroundOscilator background = Make ("background", 0, 5).AddComponent<BackgroundOscilator> ();
        background.cycle = 0.5f;
        background.amp = 2;

        GameObject chunk = Prefab ("waveChunk");
        chunk.AddComponent<SpringJoint> ();
        WaveController waves = Make ("waves", -20, -2).AddComponent<WaveController> ();
        // wavePrefab holds the chunk's Rigidbody, not its GameObject, so instantiating it returns
        // the copy's Rigidbody; the SpringJoint's connectedBody is left unset.
        waves.wavePrefab = chunk.AddComponent<Rigidbody> ();
        waves.waveChunkAmount = 10;
        waves.waveChunkDist = 4;
        waves.amplitude = 0.5f;
        waves.cycle = 0.5f;
    }

    static GameObject Hero (string name, GameObject missile)
    {
        GameObject g = Prefab (name, "Player");
        // Freezes rotation and z, so the host's Rigidbody.Move never changes z.
        g.AddComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
        g.AddComponent<Collider> ();
        g.AddComponent<AudioSource> ().clip = Clip ("charge", 44100);
        // The melee child sits one unit right of the hero, because the prefab is at the origin.
        GameObject melee = Make ("meleeTrigger", 1, 0, "Melee", g.transform);
        MeleeTrigger t = melee.AddComponent<MeleeTrigger> ();
        t.baseStrength = 1;
        t.minStrength = 0.2f;
        t.midStrengthCutoff = 0.4f;
        t.upperStrengthCutoff = 0.8f;
        t.weakSwings = Clips ("weakSwing");
        t.midSwings = Clips ("midSwing");
        t.strongSwings = Clips ("strongSwing");
        Player p = g.AddComponent<Player> ();
        p.playerSpeed = 40;
        p.maxSpeed = 5;
        p.chargingAttackSpeed = 2;
        p.jumpForce = 8;
        p.jumpTime = 0.2f;
        p.missilePrefab = missile;
        p.missileChargeTime = 1;
        p.missileWaitTime = 0.5f;
        p.missileSpeed = 15;
        p.minMissileSpeed = 0.3f;
        p.myMeleeTrigger = melee.AddComponent<Collider> ();
        // The melee collider starts off, and Program's Touch counts a swing only while it is on.
        p.myMeleeTrigger.enabled = false;
        p.meleeUpTime = 0.2f;
        p.meleeWaitTime = 0.3f;
        p.meleeMaxChargeTime = 1;
        p.chargeHoldValue = 0.3f;
        p.mySprite = Make ("sprite", 0, 0, "Untagged", g.transform).transform;
        p.mySprite.gameObject.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = name };
        p.uppderDeckCol = Make ("upperDeckCollider", 0, 0, "Untagged", g.transform).AddComponent<Collider> ();
        p.myAnim = g.AddComponent<Animator> ();
        p.attackSounds = Clips ("attack");
        p.jumpSounds = Clips ("jump");
        p.attackStrengthCuttoff = 0.7f;
        return g;
    }

    static void End ()
    {
        // The only object in both the win and the lose scene is an EndScreen.
        Make ("endScreen").AddComponent<EndScreen> ();
    }
}
