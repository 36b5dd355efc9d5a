/*
 * Spawns a clone of asteroidPrefab every two seconds while fewer than maxAsteroids are tracked, 20
 * units from the Earth in a random x-y direction, and registers it with the Magnet's MagnetSphere;
 * DestroyAsteroid frees a slot and EarthDestroyed ends spawning.
 */
using UnityEngine;
using System.Collections.Generic;

public class AsteroidSpawner : MonoBehaviour
{
    private static AsteroidSpawner instance;
    public GameObject asteroidPrefab;
    public Material[] upgradeMaterials;
    public int maxAsteroids = 8;
    private List<GameObject> asteroids = new List<GameObject>();

    public static AsteroidSpawner Instance
    {
        get { return instance == null ? instance = FindObjectOfType(typeof(AsteroidSpawner)) as AsteroidSpawner : instance; }
    }

    void Start()
    {
        // The method is called by name, so renaming SpawnAsteroid stops spawning.
        InvokeRepeating("SpawnAsteroid", 0, 2f);
    }

    void SpawnAsteroid()
    {
        if (asteroids.Count < maxAsteroids)
        {
            Vector3 direction = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0).normalized;
            GameObject asteroid = (GameObject)Instantiate(asteroidPrefab, GameObject.FindGameObjectWithTag("Earth").transform.position + direction * 20f, Quaternion.identity);
            asteroids.Add(asteroid);
            GameObject.FindGameObjectWithTag("Magnet").GetComponent<MagnetSphere>().AddAsteroid(asteroid.GetComponent<Asteroid>());
        }
    }

    public void AsteroidUpgrade(GameObject asteroid, float mass)
    {
        // Mass is truncated and capped at the last material: with three materials, mass 2.5 picks
        // index 2, 0.9 picks 0 and 7 picks 2.
        asteroid.GetComponent<Renderer>().material = upgradeMaterials[Mathf.Min((int)mass, upgradeMaterials.Length - 1)];
        AudioManager.Instance.PlayStinger();
    }

    public void DestroyAsteroid(GameObject asteroid)
    {
        asteroids.Remove(asteroid);
    }

    public void EarthDestroyed()
    {
        CancelInvoke("SpawnAsteroid");
    }
}
