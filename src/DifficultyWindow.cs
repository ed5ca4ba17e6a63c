/*
 * Two buttons step PrefsManager.Difficulty up or down by 0.01 with each click.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultyWindow : MonoBehaviour {
	public Button buttonON;
	public Button buttonOFF;

	void Start () 
	{
		buttonON.onClick.AddListener (() => {
			PrefsManager.Difficulty += 0.01f;
		});
		
		buttonOFF.onClick.AddListener (() => {
			PrefsManager.Difficulty -= 0.01f;
		});
	}
}
