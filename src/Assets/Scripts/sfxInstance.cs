/*
 * Plays a clip on its AudioSource, can follow a given transform, and destroys its own GameObject
 * once playback stops.
 */
using UnityEngine;

public class sfxInstance : MonoBehaviour
{

    AudioSource sfx;

    Transform followThis;

    // Use this for initialization
    public void PlaySFX(AudioClip c, Transform t=null)
    {
        sfx = GetComponent<AudioSource>();
        sfx.clip = c;
        sfx.Play();
        followThis = t;
    }

    // Update is called once per frame
    void Update()
    {
        // Until PlaySFX runs, sfx is null, so the object waits here instead of destroying itself.
        if (sfx == null)
        {
            return;
        }
        if (!sfx.isPlaying) Destroy(gameObject);
        else if (followThis != null)
        {
            transform.position = followThis.position;
        }
    }

}
