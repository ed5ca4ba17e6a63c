/*
 * Holds references to a sector's silos, laser cannon and turrets and has no behavior of its own.
 */
using UnityEngine;
using Pixelnest.BulletML;

public class MardukSector : MonoBehaviour {

    public GameObject droneSilo;
    public GameObject laserSilo;
    public GameObject laserCannon;
    public GameObject[] turrets;
}
