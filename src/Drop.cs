/*
 * Listens for objects destroyed by the player and spawns loot at their position. Sometimes this is
 * a weapon pickup, and it is also a number of pooled coins set by whether the object has a Boss or
 * Enemy component. Boss coins are handed the player through DroppedFromBoss, while other coins get
 * a scattered target near the death point. The subscription follows the component's enabled state,
 * so a disabled Drop spawns nothing.
 */
using System;
using UnityEngine;

public class Drop : MonoBehaviour
{
    public GameObject[] bonuses;
    public GameObject coin;
    private Pools pools;

    public DropableObject dropableObject;
    public WeaponsBank weaponsBank;
    public bool weaponsDropEnabled = true;
    public bool coinsDropEnabled = true;

    GameObject player;

    // Use this for initialization
    void Start()
    {
        // Both lookups are by tag, so a Pools object and a Player must exist when this starts.
        pools = GameObject.FindGameObjectWithTag("Pools").GetComponent<Pools>();
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void OnEnable()
    {
        EventManager.OnObjectDestoyedByPlayer += SpawnDrop;
    }

    void OnDisable()
    {
        EventManager.OnObjectDestoyedByPlayer -= SpawnDrop;
    }


    /// <summary>
    /// When toSpawn is false nothing drops. Health passes true for player kills, and Enemy passes
    /// false when it is removed with health left.
    /// </summary>
    void SpawnDrop(GameObject destroyedObj, bool toSpawn)
    {
        if (toSpawn)
        {
            if (weaponsDropEnabled)
            {
                // Range(0, 100) returns 0 to 99, so only 99 passes, a 1 in 100 chance per kill.
                if (UnityEngine.Random.Range(0, 100) > 98)
                {
                    // The prefab to carry is set on the template right before Instantiate copies
                    // it.
                    dropableObject.objectToHold = weaponsBank.GetRandomPrefab();
                    Instantiate(dropableObject.gameObject, destroyedObj.transform.position, transform.rotation);
                }
            }

            if (coinsDropEnabled)
            {
                int coins = 0;

                // Boss is checked first, so an object with both components gives 40 coins. An
                // object with neither component gives 0.
                if (destroyedObj.GetComponent<Boss>())
                    coins = 40;
                else if (destroyedObj.GetComponent<Enemy>())
                {
                    Enemy enemyType = destroyedObj.GetComponent<Enemy>();

                    if (enemyType.type == Enemy.Types.Fighter)
                        coins = 1;
                    if (enemyType.type == Enemy.Types.Frigate)
                        coins = 3;
                    if (enemyType.type == Enemy.Types.Cruiser)
                        coins = 10;
                    if (enemyType.type == Enemy.Types.Turret)
                        coins = 3;
                }
                for (int i = 0; i < coins; i++)
                {
                    // Pools are looked up by prefab name, so the coin prefab's name must match a
                    // pool.
                    GameObject poolObj = pools.GetObjectFromPool(coin.name);

                    poolObj.transform.position = destroyedObj.transform.position;

                    poolObj.SetActive(true);

                    if (destroyedObj.GetComponent<Boss>())
                        poolObj.GetComponent<Coin>().DroppedFromBoss(player);
                    else
                        poolObj.GetComponent<Coin>().SetPos(GetNewCoinPosition(destroyedObj.transform.position));

                }
            }
        }
    }

    /// <summary>
    /// Picks each axis independently within one coin collider radius, which gives a square area
    /// rather than a circle. For example, radius 0.25 at (2, 1) gives x between 1.75 and 2.25 and y
    /// between 0.75 and 1.25. The z value is always 0.
    /// </summary>
    Vector3 GetNewCoinPosition(Vector3 pos)
    {
        var coinRadius = coin.GetComponent<CircleCollider2D>().radius;
        var x = UnityEngine.Random.Range(pos.x - coinRadius, pos.x + coinRadius);
        var y = UnityEngine.Random.Range(pos.y - coinRadius, pos.y + coinRadius);

        return new Vector3(x, y, 0);
    }
}
