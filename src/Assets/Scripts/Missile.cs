/*
 * On start, plays a strong or weak fireball clip depending on whether strength exceeds
 * fireBallCutoff. On its first collision or trigger contact it spawns the explosion prefab, which
 * gets the same strength for both its size and its power, and destroys itself.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{
    public float strength;
    public GameObject explosion;
    public AudioClip[] weakFireBallClips, strongFireBallClips;
    public float fireBallCutoff;
    // Use this for initialization
    void Start ()
    {
        AudioClip clip;
        if (strength > fireBallCutoff) {
            clip = strongFireBallClips[Random.Range(0, strongFireBallClips.Length)];

            SfxInstancer.instance.SpawnSfx(clip, transform, 1);
        } else {
            clip = weakFireBallClips[Random.Range(0, weakFireBallClips.Length)];
            SfxInstancer.instance.SpawnSfx(clip, transform, 0.8f);

        }

    }
	
    // Update is called once per frame
    void Update ()
    {
      
    }

	void OnCollisionEnter(Collision other)
	{
        Boom();
	}

	void OnTriggerEnter(Collider other)
	{
        Boom();
	}

    void Boom()
    {
        GameObject boom = Instantiate(explosion, transform.position, transform.rotation);
        // Strength 2 doubles every axis of the explosion, and enemies read the copied strength to
        // size their knockback.
        boom.transform.localScale = Vector3.one * strength;
        boom.GetComponent<Explosion>().strength = strength;
        Destroy(gameObject);
    }
}
