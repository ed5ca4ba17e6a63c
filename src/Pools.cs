/*
 * GetObjectFromPool first reuses any inactive instance already made under that name. Only when
 * every one is active does it instantiate the first prefab whose name matches, as a child of this
 * object. New instances come back inactive, and the caller activates them; an instance becomes
 * free again once it is deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out inactive instances of the pooled prefabs by prefab name, making more as needed.
/// </summary>
public class Pools : MonoBehaviour {

	public GameObject[] pooledPrefabs;
	Dictionary<string, List<GameObject>> pooledObjects = new Dictionary<string, List<GameObject>>();

	public GameObject GetObjectFromPool(string prefabName)
	{
		if (!pooledObjects.ContainsKey(prefabName))
		{
			pooledObjects[prefabName] = new List<GameObject>();
		}

		foreach (GameObject pooledObject in pooledObjects[prefabName])
		{
			if (!pooledObject.activeSelf)
			{
				return pooledObject;
			}
		}

		foreach (GameObject prefab in pooledPrefabs)
		{
			if (prefab.name == prefabName)
			{
				GameObject newObject = Instantiate(prefab, transform) as GameObject;
				newObject.SetActive(false);
				pooledObjects[prefabName].Add(newObject);
				return newObject;
			}
		}

		return null;
	}
}
