using UnityEngine;

public class Spawner : MonoBehaviour {
  public GameObject[] enemies;
    public float spawnTime = 5f;		// The amount of time between each spawn.
    public float spawnDelay = 3f;		// The amount of time before spawning starts.
    // Use this for initialization
    void Start () {
	// The first spawn comes after spawnDelay, then every spawnTime, e.g. at 3, 8, 13 s.
	InvokeRepeating("Spawn", spawnDelay, spawnTime);
	}
	
 void Spawn ()
    {
        // Instantiate a random enemy.
        int enemyIndex = Random.Range(0, enemies.Length);
        Instantiate(enemies[enemyIndex], transform.position, transform.rotation);
		
		// Every child particle system replays with each spawn.
		ParticleSystem[] parts = GetComponentsInChildren<ParticleSystem>();
		foreach(var part in parts)
		{
		part.Play();
		}
    }
}
