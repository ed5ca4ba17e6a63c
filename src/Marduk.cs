/*
 * Holds references to three sector objects and has no behavior of its own.
 */
using UnityEngine;

public class Marduk : MonoBehaviour {

    public GameObject sectorA;
    public GameObject sectorB;
    public GameObject sectorC;
}
