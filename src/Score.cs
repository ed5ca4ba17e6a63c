/*
 * Posts a fixed score amount through EventManager when the IDestroyable on the same object raises
 * OnDestroyed.
 */
using UnityEngine;

public class Score : MonoBehaviour 
{
	public int score = 100;

	void OnEnable ()
	{
		// Without an IDestroyable, GetComponent yields null, so the += throws and the catch logs
		// an error instead.
		try
		{
			GetComponent<IDestroyable>().OnDestroyed += PostScore;
		}
		catch
		{
			Debug.LogError(gameObject.name + " doesn't have IDestroyable");
		}
	}

	void OnDisable()
	{
		IDestroyable destroyable = GetComponent<IDestroyable>();
		// The null check avoids that exception when disabling.
		if(destroyable != null)
		{
			destroyable.OnDestroyed -= PostScore;
		}
	}

	void PostScore()
	{
		EventManager.UpdateScore(score);
	}

}
