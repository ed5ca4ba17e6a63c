/*
 * Tracks hit points for both the player and enemies, branching on the object's tag. Player health
 * is set from the Armor upgrade plus five, reported to the health bar, and locked against damage
 * outside the waves and boss states. Enemy health is reset from the authored value each time the
 * object is enabled. ReceiveDamage subtracts damage and blinks the sprite. At zero or below it
 * notifies every IDestroyable on the object and spawns pooled death effects, and for enemies it
 * also raises the destroyed-by-player event and raises the kill count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Health : MonoBehaviour, IDamageable
{
    /// <summary>
    /// Prevents enemy and player from taking damage.
    /// </summary>
    public bool isInvulnerable;

    /// <summary>
    /// Object`s current health.
    /// </summary>
    public float health = 2;
    /// <summary>
    /// The inspector value, captured in Awake before OnEnable overwrites health, and reused on
    /// every pooled re-enable.
    /// </summary>
    private float baseHealth;

    /// <summary>
    /// Object`s maximum health.
    /// </summary>
    private float maxHealth = 2;

    /// <summary>
    /// Destroy effects prefabs references.
    /// </summary>
    public List<GameObject> effectsOnDeath;

    /// <summary>
    /// Sfx to play when object is destroyed.
    /// </summary>
    public string soundOnDeath;

    /// <summary>
    /// Sprite to blink. Default - first <see cref="SpriteRenderer"/> component in children.
    /// </summary>
    private SpriteRenderer sprite;

    private Pools pools;

    void Awake()
    {
        baseHealth = health;
    }

    void Start()
    {
        sprite = GetComponentInChildren<SpriteRenderer>();
        pools = GameObject.FindGameObjectWithTag("Pools").GetComponent<Pools>();

        if (tag == "Player")
        {
            Upgrade upgrade = new Upgrade(Upgrade.Type.Armor.ToString());
            upgrade.InitializeUsingPrefsData();
            // For example, an upgrade level of 3 gives 8 health.
            health = upgrade.CurrentUpgradeLevel;
            // Five on top of the armor upgrade level.
            health += 5;
            EventManager.UpdateHealthBar(health);
        }
    }

    void OnEnable()
    {
        LevelEvents.OnStateUpdate += CheckForLevelState;

        if (tag == "Enemy")
        {
            // Awake runs before the first OnEnable, so baseHealth is already set here.
            maxHealth = health = GetHpBasedOnDifficulty();
        }
    }

    void OnDisable()
    {
        LevelEvents.OnStateUpdate -= CheckForLevelState;
    }

    void CheckForLevelState(Level.LevelStates state)
    {
        if (tag == "Player")
        {
            // Any other state, including pause and end, makes the player immune to damage.
            if (state == Level.LevelStates.waves || state == Level.LevelStates.boss)
            {
                isInvulnerable = false;
            }
            else
            {
                isInvulnerable = true;
            }
        }
    }


    /// <summary>
    /// Receive specified amount of damage.
    /// </summary>
    /// <param name="damage">Amount of receiving damage.</param>
    public void ReceiveDamage(float damage)
    {
        if (isInvulnerable)
        {
            return;
        }

        health -= damage;

        StartCoroutine(Blink(.05f, Color.white, .1f));

        if (tag == "Player")
        {
            EventManager.UpdateHealthBar(health);

            if (PrefsManager.Vibration)
            {
                Handheld.Vibrate();
            }

            EventManager.BeginCameraShake(0.5f);
        }

        if (health <= 0)
        {

            // For an Enemy this calls Destroyed, which deactivates it through RemoveFromGame.
            // Health is already at or below zero, so no false event is raised there.
            foreach (IDestroyable script in gameObject.GetComponents<IDestroyable>())
            {
                script.Destroyed();
            }

            EventManager.BeginCameraShake(0.3f);


            if (effectsOnDeath != null)
            {
                foreach (GameObject effect in effectsOnDeath)
                {
                    // Effects are pooled by prefab name.
                    GameObject poolObj = pools.GetObjectFromPool(effect.name);

                    poolObj.transform.position = transform.position;
                    poolObj.SetActive(true);                       
                }
            }

            if (tag == "Enemy")
            {
                if (GetComponent<Boss>())
                {
                    LevelEvents.BossDied();
                }

                // Drop spawns loot and Level counts the kill from this event.
                EventManager.ObjectDestroyed(gameObject, true);
                PrefsManager.Kills++;
            }
        }

        // When the object has no EnemyInfo, the call throws and only a warning is logged.
        try
        {
            GetComponent<EnemyInfo>().UpdateBar(health, maxHealth);
        }
        catch
        {
            Debug.LogWarning("No visualition!");
        }
    }

    /// <summary>
    /// Sets the shader's _BlinkColor, waits, then clears it. Enemies get a white tint at 0.1 alpha
    /// for 0.05 s. The player instead turns half-transparent with its collider off for 2 s, which
    /// keeps it out of collisions during that time.
    /// </summary>
    private IEnumerator Blink(float blinkTime, Color blinkColor, float density)
    {
        if (tag == "Player")
        {
            GetComponent<Collider2D>().enabled = false;
            blinkTime = 2;
            density = 0;
            sprite.color = new Color(1, 1, 1, .5f);
        }

        blinkColor.a = density;

        // Renderer.material returns an instance owned by this renderer, so the tint does not reach
        // other objects that share the material.
        Material mat = sprite.material;

        mat.SetColor("_BlinkColor", blinkColor);

        blinkColor.a = blinkColor.a == 1 ? 0 : 1;

        yield return new WaitForSeconds(blinkTime);

        blinkColor.a = 0;

        mat.SetColor("_BlinkColor", blinkColor);

        if (tag == "Player")
        {
            sprite.color = new Color(1, 1, 1, 1);
            GetComponent<Collider2D>().enabled = true;

        }
    }

    public void SetInvulnerability(bool invulnerable)
    {
        isInvulnerable = invulnerable;
    }

    public float GetHpBasedOnDifficulty()
    {
        float addHp = 0;

        return baseHealth + addHp;
    }
}
