/*
 * Caches the saved difficulty and answers GameManager.GameDifficulty calls with it for as long as
 * this component exists.
 */
using BulletMLLib;
using UnityEngine;

public class Difficulty : MonoBehaviour
{
    public float gameDifficulty;

    void Awake()
    {
        gameDifficulty = PrefsManager.Difficulty;
        GameManager.GameDifficulty += GetDifficulty;
    }

    void OnDestroy()
    {
        GameManager.GameDifficulty -= GetDifficulty;
    }

    float GetDifficulty()
    {
        return gameDifficulty;
    }
}
