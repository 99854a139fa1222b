/*
 * Because clock starts at zero, a cloud is cloned at this position on the first frame, then again
 * after each random delay drawn from spawnRange.
 */
using UnityEngine;

public class CloudSpawner : MonoBehaviour
{
    public Vector2 spawnRange;
    float clock;
    public GameObject cloud;
	
    // Update is called once per frame
    void Update ()
    {
        clock -= Time.deltaTime;
        if (clock <= 0) {
            clock = Random.Range (spawnRange.x, spawnRange.y);
            Instantiate (cloud, transform.position, Quaternion.identity);
        }
    }
}
