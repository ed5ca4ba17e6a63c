/*
 * At start, reads the saved Defenders upgrade level and activates that many defender objects in
 * array order, deactivating the rest up to the upgrade's maximum level.
 */
using UnityEngine;

public class DefendersController : MonoBehaviour {

    public GameObject[] defenders;
	// Use this for initialization
	void Start ()
    {
        Upgrade upgrade = new Upgrade(Upgrade.Type.Defenders.ToString());
        upgrade.InitializeUsingPrefsData();

        // At level zero the loop is skipped, so the defenders keep whatever active state the scene
        // gave them.
        if(upgrade.currentLevel == 0)
        {
            return;
        }

        // The array needs at least maxLevel entries.
        for (int i = 0; i < upgrade.maxLevel; i++)
        {

            if(i < upgrade.currentLevel)
            {
                defenders[i].SetActive(true);
            }else
            {
                defenders[i].SetActive(false);
            }
        }
        
    }
}
