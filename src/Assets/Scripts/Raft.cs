/*
 * Once the raft falls below dieAt, it plays a drowning sound, disables its collider and loads
 * scene 3 seven seconds later; sinking makes this happen only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Raft : MonoBehaviour
{
    Vector3 initialScale;
    public float dieAt;
    public AudioClip drowningSound;
    bool sinking;
    // Use this for initialization
    void Start ()
    {
		
    }
	
    // Update is called once per frame
    void Update ()
    {
        float yPos = transform.position.y;
        if (yPos < dieAt && !sinking)
        {
            sinking = true;
            SfxInstancer.instance.SpawnSfx(drowningSound, transform, 1);
            GetComponent<Collider>().enabled = false;
            Invoke("Die", 7);
        }
    }

    void Die()
    {
        SceneManager.LoadScene(3);
    }
}
