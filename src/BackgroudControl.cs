/*
 * Activates one randomly chosen background object when the scene starts.
 */
using UnityEngine;

public class BackgroudControl : MonoBehaviour {

    public GameObject[] backgrounds;

	// Use this for initialization
	void Start ()
    {
        // The int overload of Random.Range excludes the maximum, so any index in the array can be
        // picked.
        backgrounds[Random.Range(0, backgrounds.Length)].SetActive(true);
    }
}
