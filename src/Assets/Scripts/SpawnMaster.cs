/*
 * Runs a fixed series of waves. A wave lasts waveDuration[waveNumber] seconds, after which EndWave
 * stops every spawner for pauseDuration[waveNumber] seconds. Then waveNumber advances and each
 * spawner gets StartWave with that wave's intensities. Scene 2 loads once waveNumber passes the
 * last index of waveStartIntensity.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnMaster : MonoBehaviour
{
    public int waveNumber;
    public EnemySpawner[] enemySpawns;
    public float[] waveDuration;
    public float waveClock;
    public float[] waveStartIntensity;
    public float[] waveIncIntensity;
    public float[] pauseDuration;
    /// <summary>
    /// Starts true, so wave 0 is timed without StartWave being called, and the spawners run with
    /// their initial values.
    /// </summary>
    bool inWave = true;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        waveClock += Time.deltaTime;
        if (inWave)
        {
            if (waveClock > waveDuration[waveNumber])
            {
                waveClock = 0;
                inWave = false;
                for (int i = 0; i < enemySpawns.Length; i++)
                    enemySpawns[i].EndWave();
            }
        }
        else
        {
            if (waveClock > pauseDuration[waveNumber])
            {
                waveClock = 0f;
                waveNumber++;
                if (waveNumber >= waveStartIntensity.Length)
                    Win();
                else
                {
                    inWave = true;
                    for (int i = 0; i < enemySpawns.Length; i++)
                        enemySpawns[i].StartWave(waveStartIntensity[waveNumber], waveIncIntensity[waveNumber]);
                }
            }
        }
    }

    void Win()
    {
        SceneManager.LoadScene(2);
    }
}
