using UnityEngine;

public class BackgroundOscilator : MonoBehaviour
{
    float clock;
    public float cycle;
    public float amp;
    // Use this for initialization
    void Start ()
    {
		
    }
	
    // Update is called once per frame
    void Update ()
    {
        Vector3 pos = transform.position;
        pos.x = Mathf.Sin (clock * cycle) * amp;
        clock += Time.deltaTime;
        // Wraps the clock back one full period (2π/cycle) once it passes half a period. With cycle
        // 2 it wraps past about 1.57 by subtracting about 3.14.
        if (clock > Mathf.PI / cycle)
            clock -= Mathf.PI * 2 / cycle;
        transform.position = pos;
    }
}
