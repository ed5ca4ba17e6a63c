/*
 * Drives one spawned enemy. It follows a WavePath point by point with DOTween path tweens, and
 * each point's flags start or stop a repeating attack routine. Each attack can first wait on a
 * pooled build-up effect, then fires the BulletML pattern, waits rateOfFire seconds, and restarts
 * itself while isAttacking stays true. Death through Health and the end of a path that is set to
 * destroy both go through RemoveFromGame, which notifies listeners, stops coroutines and the
 * tween, and deactivates the object.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Pixelnest.BulletML;
using System;

public class Enemy : MonoBehaviour, IDestroyable, IPathFollower
{
    public enum Types
    {
        Fighter,
        Frigate,
        Cruiser,
        Turret
    }
    #region Public Variables

    /// <summary>
    /// From what difficulty this enemy starts appearing in game.
    /// </summary>
    public float unlockDifficulty;
    /// <summary>
    /// Enemy type.
    /// </summary>
    public Types type;
    /// <summary>
    /// Enemy level.
    /// </summary>
    [Range(1, 100)]
    public int level = 1;
    /// <summary>
    /// Longer delay will make this enemy shoot less times per interval.
    /// </summary>
    [Range(0, 100)]
    public float rateOfFire = 3;

    /// <summary>
    /// Prefab whose name selects the pool, and it must carry a BuildUp component. When null,
    /// attacks fire at once.
    /// </summary>
    public GameObject buildUpEffect;

    /// <summary>
    /// XML containing shooting bullet pattern.
    /// </summary>
    public TextAsset shootingPattern;

    #endregion

    #region Events
    /// <summary>
    /// Raised from RemoveFromGame with this enemy, whether it was killed or left at the end of its
    /// path.
    /// </summary>
    public event Action<Enemy> OnRemovedFromGame;
    public event Action OnPathComplete;
    public event Action OnDestroyed;
    #endregion

    #region Private Variables
    /// <summary>
    /// Found among the children in Start, which also gives it shootingPattern as its XML.
    /// </summary>
    private BulletSourceScript bulletSource;
    //For movement purposes.
    private Tween path;
    /// <summary>
    /// Handle to the current attack routine, so a new attack start can stop the old one instead of
    /// running two.
    /// </summary>
    private Coroutine atkR;
    /// <summary>
    /// AttackRoutine reads this after each volley to decide whether to schedule another, and path
    /// points set or clear it.
    /// </summary>
    private bool isAttacking;
    private Pools pools;
    #endregion
    // Use this for initialization
    void Start()
    {
        bulletSource = GetComponentInChildren<BulletSourceScript>();
        pools = GameObject.FindGameObjectWithTag("Pools").GetComponent<Pools>();
        bulletSource.xmlFile = shootingPattern;
    }

    private void RemoveFromGame()
    {
        // Do not trigger destruction if enemy was destroyed not by player.
        if (GetComponent<Health>().health > 0)
        {
            // Even with false, Level counts this as a destroyed enemy and clears its achievement
            // flag, while Drop spawns nothing.
            EventManager.ObjectDestroyed(gameObject, false);
        }


        if (OnRemovedFromGame != null)
        {
            OnRemovedFromGame(this);
        }

        StopAllCoroutines();
        // Stops the running movement tween so it no longer moves the deactivated object.
        path.Kill();

        gameObject.SetActive(false);
    }


    void OnDestroy()
    {
        path.Kill();
    }

    /// <summary>
    /// Triggered when enemy destroyed by enviroment (i.e. player).
    /// </summary>
    public void Destroyed()
    {
        // Health calls this through IDestroyable once health is at or below zero, so
        // RemoveFromGame skips the false event and Health raises the by-player event itself.
        if (OnDestroyed != null)
        {
            OnDestroyed();
        }

        RemoveFromGame();
    }

    public void InitializePathMovement(WavePath pathToFollow)
    {
        if (!gameObject.activeSelf)
        {
            // Inactive pooled enemies are switched on first, because Unity cannot start a
            // coroutine on an inactive object.
            gameObject.SetActive(true);
        }
        StartCoroutine(MovementRoutine(pathToFollow));
    }

    private IEnumerator MovementRoutine(WavePath pathToFollow)
    {
        Vector3 pointPos = transform.position;
        // Snaps to the first point and waits 0.1 s before the first tween begins.
        transform.position = pathToFollow.points[0].position;
        yield return new WaitForSeconds(0.1F);

        float speed = 1;
        bool finished = false;
        int currentPoint = 0;

        while (!finished)
        {
            //Lets to start attacking while waiting.
            if (!isAttacking && pathToFollow.points[currentPoint].attackWhileWaiting)
            {
                isAttacking = true;
                // A routine of an earlier attack that is still waiting would restart itself too.
                if (atkR != null)
                    StopCoroutine(atkR);
                atkR = StartCoroutine(AttackRoutine());
            }
            else if (isAttacking && !pathToFollow.points[currentPoint].attackWhileWaiting)
            {
                isAttacking = false;
            }

            // The tween below is speed-based, so this value is a speed rather than a duration.
            speed = pathToFollow.points[currentPoint].speed;

            if (pathToFollow.points[currentPoint].waitTimer > 0)
            {
                yield return new WaitForSeconds(pathToFollow.points[currentPoint].waitTimer);
            }

            //Lets to start attacking while moving.
            if (!isAttacking && pathToFollow.points[currentPoint].attackWhileMoving)
            {
                isAttacking = true;
                if (atkR != null)
                    StopCoroutine(atkR);
                atkR = StartCoroutine(AttackRoutine());
            }
            else if (isAttacking && !pathToFollow.points[currentPoint].attackWhileMoving)
            {
                isAttacking = false;
            }

            // CatmullRom smooths through the waypoints, and SetSpeedBased turns the time argument
            // into a speed. Auto-kill ends the tween at the path's end, which is what WaitForKill
            // waits for.
            path = transform.DOPath(pathToFollow.points[currentPoint].GetTweenWaypoints(), speed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased(true).SetAutoKill(true).Play();

            yield return path.WaitForKill();

            currentPoint++;

            // The loop ends when currentPoint reaches Count - 1, so the last point's own waypoints
            // are never tweened. With 4 points, the segments of points 0, 1 and 2 run.
            if (currentPoint == pathToFollow.points.Count - 1)
            {
                finished = true;
                PathComplete();

                if (pathToFollow.destroyOnFinish)
                {
                    RemoveFromGame();
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// One attack cycle: an optional build-up, then the bullet pattern, then a pause of rateOfFire
    /// seconds. It continues by starting a new copy of itself rather than by looping.
    /// </summary>
    private IEnumerator AttackRoutine()
    {
        bool buildingUp = false;

        if (buildUpEffect != null)
        {
            buildingUp = true;

            var buildUp = pools.GetObjectFromPool(buildUpEffect.name);
            buildUp.transform.SetParent(transform);
            buildUp.transform.position = bulletSource.transform.position;
            buildUp.SetActive(true);
            // BuildUp runs as a coroutine on this enemy and calls back once FinishedBuildUp is
            // called on it. The callback clears the local flag that the loop below waits on.
            StartCoroutine(buildUp.GetComponent<BuildUp>().StartBuildUp((finished) =>
            {
                if (finished)
                {
                    buildingUp = false;
                }
            }));
        }

        while (buildingUp)
        {
            yield return null;
        }
            

        if (bulletSource != null)
            bulletSource.ParsePattern();

        // Waits for the whole BulletML pattern to finish before the pause starts.
        while (!bulletSource.IsEnded)
        {
            yield return null;
        }

        yield return new WaitForSeconds(rateOfFire);
        if (isAttacking)
        {
            // atkR is updated so MovementRoutine can stop this new copy when another attack
            // starts.
            atkR = StartCoroutine(AttackRoutine());
        }
    }

    private void PathComplete()
    {
        if(OnPathComplete != null)
        {
            OnPathComplete();
        }
    }
}
