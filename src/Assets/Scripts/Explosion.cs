using UnityEngine;

public class Explosion : MonoBehaviour
{
    public float length;
    float clock;
    public float strength;

    // Use this for initialization
    void Start ()
    {
		
    }
	
    // Update is called once per frame
    void Update ()
    {
        clock += Time.deltaTime;
        if (clock > length)
            Destroy (gameObject);
    }
}
