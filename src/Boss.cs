/*
 * Drives a boss enemy's fight state and its timed movement and rotation patterns, each run as a
 * coroutine. The boss starts in Spawning and becomes Ready once the Enemy component reports its
 * path complete. Each pattern sets Running when it starts; all but TrackPlayer invoke their
 * callback when done, and several then set Ready. Update reveals damage spots as health falls, and
 * screen targets come from the main camera's viewport at a depth of 10 units.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Boss : MonoBehaviour
{
    public enum States
    {
        Spawning,
        Ready,
        Running,
        Dead
    }

	public float unlockDifficulty;
    public States state = States.Spawning;

	/// <summary>
	/// Spots are revealed from the highest index down as health drops, so their order in the array
	/// sets the order they appear.
	/// </summary>
	public GameObject[] damageSpots;
    private Health health;

    private void Awake()
    {
        health = GetComponent<Health>();
    }

    private void ReadyToFight()
    {
        state = States.Ready;
        // The handler removes itself so it runs only once; later path completions won't push the
        // state back to Ready in the middle of a pattern.
        GetComponent<Enemy>().OnPathComplete -= ReadyToFight;
    }

    private void OnEnable()
    {
        GetComponent<Enemy>().OnPathComplete += ReadyToFight;
    }

    private void Update()
    {
        if (damageSpots.Length > 0)
        {
            for (int i = 0; i < damageSpots.Length; i++)
            {
                // The current health is mapped from 0..max onto 0..spot count, and spots above
                // that value are switched on. With health 30 of 100 and 4 spots, the map gives
                // 1.2, so spots 2 and 3 are active; at full health none are. Nothing here switches
                // spots off again.
                if (i > map(health.health, 0, health.GetHpBasedOnDifficulty(), 0, damageSpots.Length))
                {
                    if (!damageSpots[i].activeSelf)
                    {
                        damageSpots[i].SetActive(true);
                    }
                }
            }
        }
    }

    private float map(float value, float leftMin, float leftMax, float rightMin, float rightMax)
    {
        // If leftMax equals leftMin, the float division yields infinity or NaN rather than
        // throwing.
        return rightMin + (value - leftMin) * (rightMax - rightMin) / (leftMax - leftMin);
    }

    public IEnumerator MoveToScreenPosition(float x, float y, float speed, System.Action<bool> callback)
    {
        state = States.Running;

        Vector3 desiredPosition = Camera.main.ViewportToWorldPoint(new Vector3(x, y, 10f));

        // MoveTowards lands exactly on the target once it is within one step, so this equality
        // check does end.
        while (transform.position != desiredPosition)
        {
            transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * speed);
            yield return null;
        }

        // The callback runs before state returns to Ready, so it still sees Running.
        callback(true);
        state = States.Ready;
    }

    public IEnumerator ResetRotation(System.Action<bool> callback)
    {
        state = States.Running;

        Quaternion q = Quaternion.AngleAxis(0, Vector3.forward);

        // Slerp by a fixed fraction only approaches the target, so the loop relies on
        // Quaternion.Angle reporting 0 once the rotations are close enough.
        while (Quaternion.Angle(transform.rotation, q) > 0f)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * 5f);
            yield return null;
        }

        callback(true);
    }

    public IEnumerator TrackPlayer(float duration, float rotationSpeed)
    {
        state = States.Running;
        GameObject player = GameObject.FindGameObjectWithTag("Player");

        while (duration > 0f)
        {
            duration -= Time.deltaTime;

            Vector3 pos = transform.position;

            // The vector points from the player to the boss, so the rotation turns the boss's
            // local x axis along that line, at no more than rotationSpeed degrees per second.
            Vector3 dir = pos - player.transform.position;
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

            Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);

            transform.rotation = Quaternion.RotateTowards(transform.rotation, q, Time.deltaTime * rotationSpeed);

            yield return null;
        }
    }

    public IEnumerator RotateAroundSelf(float duration, float speed, System.Action<bool> callback)
    {
        state = States.Running;

        while (duration > 0)
        {
            duration -= Time.deltaTime;
            transform.Rotate(Vector3.forward * Time.deltaTime * speed);
            yield return null;
        }

        callback(true);
        state = States.Ready;
    }

    public IEnumerator NoidMovement(float duration, float speed, System.Action<bool> callback)
    {
        state = States.Running;

		var rb = GetComponent<Rigidbody2D>();

        // Each component starts between 1 and 2, so the boss always sets off up and to the right.
        // The saved starting velocity fixes the speed used for every bounce.
        rb.velocity = new Vector2(Random.Range(1f, 2f), Random.Range(1f, 2f));

        Vector2 velo = rb.velocity;
        Vector2 savedVelocity = velo;

		while (duration > 0)
		{
		    transform.Rotate(Vector3.forward * Time.deltaTime * 500f);
            Vector3 objToScreenPosition = Camera.main.WorldToViewportPoint(transform.position);

            // While the boss is outside the 0.2–0.9 horizontal band, each frame aims it back
            // inside and shakes the camera, so one trip past an edge can shake several frames in a
            // row.
            if (objToScreenPosition.x > 0.9f || objToScreenPosition.x < 0.2f)
            {
                velo = rb.velocity;

			    if (objToScreenPosition.x > 0.9f)
                {
                    velo.x = -savedVelocity.x * speed;
                }

                if (objToScreenPosition.x < 0.2f)
                {
                    velo.x = savedVelocity.x * speed;
                }

                rb.velocity = velo;

                EventManager.BeginCameraShake(0.3f);
            }

            if (objToScreenPosition.y > 0.8f || objToScreenPosition.y < 0.3f)
            {
                velo = rb.velocity;

                if (objToScreenPosition.y > 0.8f)
                {
                    velo.y = -savedVelocity.y * speed;
                }

                if (objToScreenPosition.y < 0.3f)
                {
                    velo.y = savedVelocity.y * speed;
                }

                rb.velocity = velo;
                
                EventManager.BeginCameraShake(0.3f);
            }

            duration -= Time.deltaTime;

			yield return null;
		}

		callback(true);

        // The rigidbody is stopped only after the callback has run.
        rb.velocity = Vector2.zero;
	}

    public IEnumerator TopDownMovement(float duration, float speed, System.Action<bool> callback)
    {
        state = States.Running;

        // The boss holds its x and bounces between y = 1 and y = -1. Starting at y = 0 it heads
        // for 1; on landing exactly there, the target flips to -1.
        Vector3 target = new Vector3(1, 1, transform.position.z);
        target.x = transform.position.x;

        while (duration > 0)
        {
            if (transform.position.y == 1 || transform.position.y == -1)
            {
                target.y *= -1;
            }

            transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * speed);
            duration -= Time.deltaTime;
            yield return null;
        }

        callback(true);
        state = States.Ready;
    }

    public IEnumerator FreeMovement(float duration, float speed, System.Action<bool> callback)
    {
        state = States.Running;

        Vector3 target = GetRandomWorldPosOnScreen();

        while (duration > 0)
        {
            if (transform.position != target)
            {
                transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * speed);
            }
            else
            {
                // A new target is picked only once the boss reaches the old one; a pattern that
                // ends mid-move leaves the boss where it is.
                target = GetRandomWorldPosOnScreen();
            }

            duration -= Time.deltaTime;

            yield return null;
        }

        callback(true);
        state = States.Ready;
    }

    public IEnumerator Wait(float duration, System.Action<bool> callback)
    {
        state = States.Running;
        while (duration > 0f)
        {
            duration -= Time.deltaTime;
            yield return null;
        }
        callback(true);
        state = States.Ready;
    }

    public Vector3 GetRandomWorldPosOnScreen()
    {
        // Dividing 1.2–8.5 by 10 keeps both viewport coordinates between 0.12 and 0.85, away from
        // the screen edges.
        return Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(1.2f, 8.5f) / 10f, Random.Range(1.2f, 8.5f) / 10f, 10));
    }
}
