/*
 * Spawns random enemy prefabs between StartWave and EndWave calls. Each frame spawnClock falls
 * while spawnInc rises by difficultyIncreaser per second, and an enemy spawns once the clock drops
 * to spawnInc. As a result, the gap between spawns shortens as a wave goes on. Each enemy is
 * launched along the spawner's up axis.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject[] enemies;
    public Vector2 spawnTimeRange; //x min, y max
    public float spawnClock;
    public Vector2 ejectionForceRange;
    float spawnInc, difficultyIncreaser;
    bool waitForWave;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (waitForWave)
            return;

        spawnInc += Time.deltaTime * difficultyIncreaser;

        spawnClock -= Time.deltaTime;
        if (spawnClock <= spawnInc)
            Spawn();
	}

    void Spawn()
    {
        spawnClock = Random.Range(spawnTimeRange.x, spawnTimeRange.y);
        GameObject enemy = Instantiate(enemies[Random.Range(0, enemies.Length)], transform.position, transform.rotation);
        enemy.GetComponent<Rigidbody>().AddRelativeForce(0, Random.Range(ejectionForceRange.x, ejectionForceRange.y), 0, ForceMode.VelocityChange);
        // The rotation is reset only after the ejection force, so the launch still follows the
        // spawner's orientation.
        enemy.transform.rotation = Quaternion.identity;
    }

    public void StartWave(float startDifficulty, float diffInc)
    {
        spawnInc = startDifficulty;
        difficultyIncreaser = diffInc;
        waitForWave = false;
        spawnClock = 0;
    }

    public void EndWave()
    {
        waitForWave = true;
    }
}
