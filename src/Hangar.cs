/*
 * Runs the hangar scene. Two self-restarting coroutines send ship silhouettes and cars across the
 * background. The launch event starts three coroutines that shrink and fly the player ship, zoom
 * and pan the main camera, then load the space scene asynchronously. Each of the three waits 0.8 s
 * first, so they begin moving together.
 */
using UnityEngine;
using System.Collections;

public class Hangar : MonoBehaviour 
{
	public GameObject player;
	public GameObject tunnel;
	public GameObject shipSilhouette;
	public GameObject[] hangarCars;
	
	void OnEnable()
	{
		MenuEvents.LaunchShipEvent += LaunchShip;
	}
	
	void OnDisable()
	{
		MenuEvents.LaunchShipEvent -= LaunchShip;
	}

	void Start()
	{
		StartCoroutine(SilhouetteLifetime());	
		StartCoroutine(CarLifetime());	
	}	
	
	// Управление жизненным циклом летающих по фону кораблей
	IEnumerator SilhouetteLifetime()
	{	
		Vector3 spawnPosition = Vector3.zero;
		// Rolls run 0..9, so 6..9 start on the right: four chances in ten.
		if(Random.Range(0, 10) > 5)
		{
			// The height is Range(51, 131) / 100, which gives 0.51 to 1.31.
			spawnPosition = new Vector3(5f, Random.Range(51f, 131f) / 100f, 100);
		}
		else
		{
			spawnPosition = new Vector3(-5f, Random.Range(51f, 131f) / 100f, 100);
		}
		// The exit point mirrors the spawn across x = 0, so the silhouette crosses the full span
		// from ±5 to ∓5.
		Vector3 deathPosition = spawnPosition;
		deathPosition.x *= -1;
		
		GameObject silhouette = Instantiate(shipSilhouette, spawnPosition, transform.rotation) as GameObject;
        silhouette.transform.parent = transform;
		
		// The sprite is flipped horizontally when it travels rightward.
		if(spawnPosition.x < deathPosition.x)
		{
			Vector3 newScale  = silhouette.transform.localScale;
			newScale.x *= -1;
			silhouette.transform.localScale = newScale;
		}
		
		// MoveTowards lands exactly on the target, so this equality loop ends; the speed is one
		// unit per second.
		while(silhouette.transform.position != deathPosition)
		{
			silhouette.transform.position = Vector3.MoveTowards(silhouette.transform.position, deathPosition, Time.deltaTime);
			yield return null;
		}
		
		Destroy(silhouette);
		
		// This waits a whole 2 to 9 seconds, then starts a fresh coroutine, and the current one
		// finishes.
		yield return new WaitForSeconds(Random.Range(2, 10));
		
		StartCoroutine(SilhouetteLifetime());
	}	
	
	// Управление жизненным циклом проезжающих по фону машин
	IEnumerator CarLifetime()
	{	
		Vector3 spawnPosition = Vector3.zero;
		if(Random.Range(0, 10) > 5)
		{
			spawnPosition = new Vector3(5f, Random.Range(86f, 115f) / 100f, 100);
		}
		else
		{
			spawnPosition = new Vector3(-5f, Random.Range(86f, 115f) / 100f, 100);
		}
		// This overwrites the height chosen above, so cars always sit between -1.3 and -1.078.
		spawnPosition.y = Random.Range(-1.078f, -1.3f);
		
		Vector3 deathPosition = spawnPosition;
		deathPosition.x *= -1;
		
		GameObject silhouette = Instantiate(hangarCars[Random.Range(0, hangarCars.Length)], spawnPosition, transform.rotation) as GameObject;
		silhouette.transform.parent = transform;
		
		// Cars flip when moving leftward, the reverse of the silhouette rule.
		if(spawnPosition.x > deathPosition.x)
		{
			Vector3 newScale  = silhouette.transform.localScale;
			newScale.x *= -1;
			silhouette.transform.localScale = newScale;
		}
		
		// Each car gets its own speed of 1 to 3 units per second.
		float speed = Random.Range(1f, 3f);
		while(silhouette.transform.position != deathPosition)
		{
			silhouette.transform.position = Vector3.MoveTowards(silhouette.transform.position, deathPosition, Time.deltaTime * speed);
			yield return null;
		}
		
		Destroy(silhouette);
		
		yield return new WaitForSeconds(Random.Range(1, 10));
		
		StartCoroutine(CarLifetime());
	}
	
	
	void LaunchShip()
	{		
		StartCoroutine(MovePlayerShip());
		
		StartCoroutine(ScalePlayerShip());
		
		StartCoroutine(MoveCamera());
	}
	
	// Уменьшение корабля
	IEnumerator ScalePlayerShip()
	{
		Vector3 targetScale = new Vector3(1f, 1f, 1f);
		
		// Child 0 is activated in both this coroutine and MovePlayerShip.
		player.transform.GetChild(0).gameObject.SetActive(true);
		
		yield return new WaitForSeconds(0.8f);
		
		// Each scale component moves toward 1 by at most one unit per second.
		while(player.transform.localScale != targetScale)
		{		
			player.transform.localScale = Vector3.MoveTowards(player.transform.localScale, targetScale, Time.deltaTime);
			
			yield return null;
		}
	}
	
	// Передвижение корабля
	IEnumerator MovePlayerShip()
	{
		player.GetComponent<Animator>().enabled = false;
		
		Vector3 targetPosition = new Vector3(35.5f, 0f, 0f);
		
		player.transform.GetChild(0).gameObject.SetActive(true);
		
		yield return new WaitForSeconds(0.8f);
		
		// Lerp only approaches the target, so this loop relies on Vector3's approximate == to
		// finish once the ship is within about 1e-5.
		while(player.transform.position != targetPosition)
		{		
			player.transform.position = Vector3.Lerp(player.transform.position, targetPosition, Time.deltaTime * 10);
			// The camera zooms toward orthographic size 2.6 at the same rate as the ship moves.
			Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, 2.6f, Time.deltaTime * 10);
			
			yield return null;
		}
		
		// The scene load starts only after the ship reaches x = 35.5.
		AsyncOperation async = Application.LoadLevelAsync(k.Scenes.SCENE___SPACE);
		yield return async;
		Debug.Log("Loading complete");
	}
	
	// Передвижение камеры
	IEnumerator MoveCamera()
	{		
		Vector3 targetPosition = new Vector3(38f, 0f, 0f);

		Transform camera = Camera.main.transform;
		
		yield return new WaitForSeconds(0.8f);
		
		// The camera target is (38, 0, -100), which keeps the camera 100 units back on z.
		while(camera.transform.position != targetPosition - new Vector3(0f , 0f, 100))
		{		
			camera.position = Vector3.Lerp(camera.position, targetPosition - new Vector3(0f , 0f, 100), Time.deltaTime * 10);
			yield return null;
		}
	}
}
