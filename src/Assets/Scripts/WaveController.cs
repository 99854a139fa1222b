/*
 * Builds a chain of rigidbody chunks spaced along x, each spring-jointed to the one before, with
 * both end chunks frozen in place. Each frame it then moves the first chunk up and down on a sine
 * wave, and the springs carry that motion along the chain.
 */
using UnityEngine;

public class WaveController : MonoBehaviour
{

    public Rigidbody wavePrefab;
    public int waveChunkAmount;
    public float waveChunkDist;
    Rigidbody[] waveBits;
    Transform anchorWave;
    public float amplitude;
    public float cycle;
    float currentCycle;

	// Use this for initialization
	void Start () {
        Vector3 initialPosition = transform.position;
        waveBits = new Rigidbody[waveChunkAmount];
        for (int i = 0; i < waveChunkAmount; i++)
        {
            waveBits[i] = Instantiate(wavePrefab, initialPosition, Quaternion.identity);
            initialPosition.x += waveChunkDist;
            // Each chunk after the first links its SpringJoint to the previous chunk, so the
            // prefab must carry a SpringJoint.
            if (i>0) waveBits[i].GetComponent<SpringJoint>().connectedBody = waveBits[i - 1];
        }

        waveBits[0].constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
        waveBits[waveChunkAmount - 1].constraints =RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;

        anchorWave = waveBits[0].transform;



	
	}
	
	// Update is called once per frame
	void Update () {
        currentCycle += Time.deltaTime; 
        // Keeps the phase within about ±π·cycle, one full sine period of 2π·cycle seconds; with
        // cycle 1, that is about 6.28 seconds per wave.
        if (currentCycle > Mathf.PI * cycle) currentCycle -= Mathf.PI * 2 * cycle;
        Vector3 moveHere = anchorWave.position;
        moveHere.y = Mathf.Sin(currentCycle / cycle) * amplitude;
        // Setting the transform directly still moves the anchor, even though its rigidbody
        // position is frozen.
        anchorWave.position = moveHere;
	}
}
