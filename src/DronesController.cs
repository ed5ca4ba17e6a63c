/*
 * At start, reads the saved Drones upgrade level and activates that many drone objects in array
 * order, deactivating the rest up to the upgrade's maximum level.
 */
using UnityEngine;

public class DronesController : MonoBehaviour {

    public GameObject[] drones;

    // Use this for initialization
    void Start ()
    {
        Upgrade upgrade = new Upgrade(Upgrade.Type.Drones.ToString());
        upgrade.InitializeUsingPrefsData();

        // At level zero the loop is skipped, so the drones keep whatever active state the scene
        // gave them.
        if (upgrade.currentLevel == 0)
        {
            return;
        }

        // The array needs at least maxLevel entries.
        for (int i = 0; i < upgrade.maxLevel; i++)
        {

            if (i < upgrade.currentLevel)
            {
                drones[i].SetActive(true);
            }
            else
            {
                drones[i].SetActive(false);
            }
        }
    }
}
