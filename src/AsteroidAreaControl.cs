/*
 * Spawns asteroids on a timer while the level is in its waves or boss state. On enable, the area
 * stays active only if difficulty is above 0.3 and a random roll passes. An active area listens
 * for level state updates and starts one repeating spawn. Each spawn picks a random prefab,
 * height, spin, scale and leftward push.
 */
using UnityEngine;

public class AsteroidAreaControl : MonoBehaviour 
{
	public GameObject[] asteroidArray;
	public float maxScale;
	public float minScale;
	public float spawnRate;
	bool isActive;
	
	void OnEnable()
	{
		// At difficulty 0.3 or below, isActive keeps its earlier value, which is false on the
		// first enable, so the object switches itself off.
		if(PrefsManager.Difficulty > 0.3f)
		{
			// The integer Range excludes 11, so rolls run 0..10, and 6..10 pass: five chances in
			// eleven.
			isActive = Random.Range(0, 11) > 5;
		}
		if(isActive)
		{
			LevelEvents.OnStateUpdate += StartAsteroidSpawn;
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnDisable()
	{	
		if(isActive)
		{
			LevelEvents.OnStateUpdate -= StartAsteroidSpawn;
		}
	}
	
	void StartAsteroidSpawn(Level.LevelStates state)
	{
		// The IsInvoking checks stop a later state update from starting a second repeating spawn.
		if(state == Level.LevelStates.waves && !IsInvoking("SpawnAsteroid") ||
		   state == Level.LevelStates.boss && !IsInvoking("SpawnAsteroid"))
		{
			if(asteroidArray.Length > 0)
			{
				InvokeRepeating("SpawnAsteroid", 0f, spawnRate);
			}	
		}
	}
	
	void SpawnAsteroid()
	{
		GameObject spawnedAsteroid = Instantiate(asteroidArray[Random.Range(0, asteroidArray.Length)], 
		                                         new Vector3(transform.position.x, Random.Range(3f, -3f), 0f),
		                                         Quaternion.Euler(0f, 0f, Random.Range(-360f, 360f))) as GameObject;
		// For example, min 1 and max 2 give Range(10, 20) / 10, a scale from 1.0 to 2.0.
		float scale = Random.Range(minScale * 10f, maxScale * 10f) / 10f;
		spawnedAsteroid.transform.localScale *= scale;
		
		spawnedAsteroid.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * Random.Range(50, 100));
	}
}
