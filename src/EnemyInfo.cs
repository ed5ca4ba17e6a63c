/*
 * Drives an enemy's health bar, level and name labels, scaling the bar's width to the health
 * share.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyInfo : MonoBehaviour {
	public RectTransform bar;
	public Text lvl;
	public Text name;
	/// <summary>
	/// Full bar width, read once in Awake.
	/// </summary>
	private float barMax;

	void Awake() {
		barMax = bar.rect.width;
	}

	public void UpdateBar(float health, float maxHealth) {
		// With health 50 of 100 and barMax 200, the width is 100; the height stays 43.
		bar.sizeDelta = new Vector2(map(health, 0, maxHealth, 0, barMax), 43);
	}

	public void SetLevel(int level)	{
		lvl.text = level.ToString();
	}

	public void SetName(string name) {
		this.name.text = name;
	}

	float map(float value, float leftMin, float leftMax, float rightMin, float rightMax) {
		return rightMin + (value - leftMin) * (rightMax - rightMin) / (leftMax - leftMin);
	}
}
