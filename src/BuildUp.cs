/*
 * Runs a coroutine that waits until FinishedBuildUp clears a flag, then reports completion through
 * the callback and deactivates its own object.
 */
using UnityEngine;
using System.Collections;
using System;

public class BuildUp : MonoBehaviour {

    bool buildingUp;

    public IEnumerator StartBuildUp(Action<bool> finished)
    {
        buildingUp = true;

        while (buildingUp)
        {
            yield return null;
        }

        finished(true);

        gameObject.SetActive(false);
    }

    public void FinishedBuildUp()
    {
        buildingUp = false;
    }
}
