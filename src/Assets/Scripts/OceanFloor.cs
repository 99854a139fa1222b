using UnityEngine;

public class OceanFloor : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
		
    }

    void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
    }
}
