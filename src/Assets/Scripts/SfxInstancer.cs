/*
 * Plays sounds by copying sfxPrefab: Awake stores itself in the static field and survives scene
 * loads, and SpawnSfx places a copy at the transform, sets its volume and hands over a clip,
 * picked at random from an array.
 */
using UnityEngine;

public class SfxInstancer : MonoBehaviour
{
    public static SfxInstancer instance;
    public GameObject sfxPrefab;

    // Use this for initialization
    void Awake ()
    {
        instance = this;
        DontDestroyOnLoad (gameObject);
    }

    public void SpawnSfx (AudioClip c, Transform t, float volume)
    {
        GameObject sfx = Instantiate (sfxPrefab, t.position, Quaternion.identity);
        sfx.GetComponent<AudioSource> ().volume = volume;
        sfx.GetComponent<sfxInstance> ().PlaySFX (c, t);
    }

    public void SpawnSfx (AudioClip[] c, Transform t, float volume)
    {
        SpawnSfx (c [Random.Range (0, c.Length)], t, volume);
    }
}
