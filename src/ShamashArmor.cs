/*
 * Acts as one destructible armor piece of Shamash: it becomes vulnerable on Start, and at zero
 * health it reports itself to the parent and deactivates.
 */
using UnityEngine;

public class ShamashArmor : MonoBehaviour {

    Health health;
    Shamash shamash;

    void Start () {
        health = GetComponent<Health>();
        shamash = GetComponentInParent<Shamash>();
        health.SetInvulnerability(false);
	}

    void Update () {
        if(health.health <= 0) {
            shamash.ArmorDestroyed(gameObject);
            // Deactivating stops Update from running again, so the report happens only once.
            gameObject.SetActive(false);
        }
	
	}
}
