using UnityEngine;

public class RaftGraphics : MonoBehaviour
{
    public Transform raft;
    // Use this for initialization
    void Start ()
    {
		
    }
	
    // Update is called once per frame
    void Update ()
    {
        transform.position = raft.position;
        transform.rotation = raft.rotation;
	}
}
