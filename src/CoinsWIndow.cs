/*
 * Two buttons add or subtract 1000 from PrefsManager.Coins with each click.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsWIndow : MonoBehaviour {
	public Button buttonON;
	public Button buttonOFF;

	void Start () {
		buttonON.onClick.AddListener(() => {
			PrefsManager.Coins += 1000;
		});

		buttonOFF.onClick.AddListener(() => {
			PrefsManager.Coins -= 1000;
		});
	}
}
