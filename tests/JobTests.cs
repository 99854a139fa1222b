using UnityEngine;
using Xunit;

// one test a job of the game, through the scenes as they join the scripts
public class JobTests
{
    const float dt = Game.dt;

    [Fact]
    public void SoundEffectPlaysAtItsTransformFollowsItAndEnds ()
    {
        Game.Load (1);
        Assert.True (SfxInstancer.instance != null);
        Transform target = new GameObject ("target").transform;
        target.position = new Vector3 (3, 1, 0);
        AudioClip clip = AudioClip.Create ("clip", 4410, 1, 44100, false);
        SfxInstancer.instance.SpawnSfx (new[] { clip, clip }, target, 0.6f);
        AudioSource sound = Game.One<sfxInstance> ().GetComponent<AudioSource> ();
        Assert.Equal ((clip, 0.6f, true, 3f), (sound.clip, sound.volume, sound.isPlaying, sound.transform.position.x));
        target.position = new Vector3 (5, 1, 0);
        Game.Run (dt);
        Assert.Equal (5, sound.transform.position.x);
        Game.Run (0.1f);
        Assert.Empty (Game.All<sfxInstance> ());
    }

    [Fact]
    public void StartFromAReadyPlayerLoadsMainWithThatPlayersClass ()
    {
        Game.Load (0);
        Game.Hold ("Jump1", dt);
        Game.Hold ("Start0", dt);
        Assert.Equal (0, Game.Scene);
        Game.Hold ("Start1", dt);
        Assert.Equal (1, Game.Scene);
        Player player = Game.One<Player> ();
        Assert.Equal ((1, "wizard"), (player.playerNum, player.gameObject.name));
        Assert.Equal (PlayerInstancer.instance.instancePoints [0].position.x, player.transform.position.x);
    }
}
