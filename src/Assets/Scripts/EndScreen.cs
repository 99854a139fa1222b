using UnityEngine;
using UnityEngine.SceneManagement;

public class EndScreen : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
		
    }
	
    // Update is called once per frame
    void Update ()
    {
        if (Input.GetAxis ("Start0") > 0 || Input.GetAxis ("Start1") > 0) {
            if (SfxInstancer.instance != null)
                Destroy (SfxInstancer.instance.gameObject);
            SceneManager.LoadScene (0);
        }
    }
}
