/*
 * Runs a gate boss that fires its turret sets in phases and swaps between a shielded state and a
 * vulnerable state. Update switches to combat once the Boss component reports Ready, then hides
 * each reactor whose health drops below zero. When both reactors are hidden, ShieldDownTimer drops
 * the shield and fires the core for shieldDownTime seconds. It then restores both reactors to the
 * health read in Start, regrows them with Appear, and fades the core outline back with
 * ChangeOpacity. Behave chains the phases through boss.Wait callbacks, and each phase calls Behave
 * again after it advances the phase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pixelnest.BulletML;

public class Gate : MonoBehaviour {

    public enum State { Idle, Combat, Dead };

    public enum Phase { TurretFire, ReactorFire, TurretFireAimed };

    public Phase phase = Phase.TurretFire;

    public State state = State.Idle;

    public BulletSourceScript turretTop_1;
    public BulletSourceScript turretTop_2;
    public BulletSourceScript turretBot_1;
    public BulletSourceScript turretBot_2;
    public BulletSourceScript turretReactorTop;
    public BulletSourceScript turretReactorBot;

    public SpriteRenderer turretCoreOutline;
    public BulletSourceScript turretCore;

    public Health reactorTopHealth;
    public Health reactorBotHealth;
    public GameObject shield;

    private Health health;
    private Boss boss;
    private Animator animator;

    /// <summary>
    /// This is the bottom reactor's difficulty-based HP. It is read once in Start and written to
    /// both reactors each time the shield comes back.
    /// </summary>
    public float reactorHP;

    /// <summary>
    /// This flag stops Update from starting a second shield-down cycle while one is still running.
    /// </summary>
    private bool shieldUp = true;
    private float shieldDownTime = 10;

    void Awake() {
        health = GetComponent<Health>();
        boss = GetComponent<Boss>();
        animator = GetComponent<Animator>();
    }

    void Start() {
        reactorHP = reactorBotHealth.GetHpBasedOnDifficulty();
    }

    void Update() {

        if (boss.state == Boss.States.Ready && state == State.Idle) {
            // The reactors are made vulnerable only if both are still invulnerable. If only one
            // is, both keep their flags.
            if (reactorBotHealth.isInvulnerable && reactorTopHealth.isInvulnerable) {
                reactorBotHealth.isInvulnerable = false;
                reactorTopHealth.isInvulnerable = false;
            }
            state = State.Combat;
            Behave();
        }

        // The test is strictly below zero, so a reactor left at exactly 0 health stays active.
        if (reactorTopHealth.health < 0) {
            reactorTopHealth.gameObject.SetActive(false);
        }

        if (reactorBotHealth.health < 0) {
            reactorBotHealth.gameObject.SetActive(false);
        }

        if (!reactorTopHealth.gameObject.activeSelf && !reactorBotHealth.gameObject.activeSelf && shieldUp) {
            shieldUp = false;
            StartCoroutine(ShieldDownTimer());
            // A target of 1 fades the core outline's alpha up while the shield is down.
            // ShieldDownTimer later fades it back to 0.
            StartCoroutine(ChangeOpacity(1));
        }
    }

    void Behave() {

        if (phase == Phase.TurretFire) {
            turretTop_1.ParsePattern();
            turretBot_1.ParsePattern();
            // Each phase fires for 20 seconds, stops its turrets, then waits 4 more seconds before
            // the next phase begins.
            StartCoroutine(boss.Wait(20, (hold) => {
                if (hold) {
                    turretTop_1.IsEnded = true;
                    turretBot_1.IsEnded = true;
                    StartCoroutine(boss.Wait(4, (wait) => {
                        if (wait) {
                            phase = phase.Next<Phase>();
                            Behave();
                        }
                    }));
                }
            }));
        }

        if (phase == Phase.ReactorFire) {
            turretReactorTop.ParsePattern();
            turretReactorBot.ParsePattern();
            StartCoroutine(boss.Wait(20, (hold) => {
                if (hold) {
                    turretReactorTop.IsEnded = true;
                    turretReactorBot.IsEnded = true;
                    StartCoroutine(boss.Wait(4, (wait) => {
                        if (wait) {
                            phase = phase.Next<Phase>();
                            Behave();
                        }
                    }));
                }
            }));
        }

        if (phase == Phase.TurretFireAimed) {
            turretTop_2.ParsePattern();
            turretBot_2.ParsePattern();
            StartCoroutine(boss.Wait(20, (hold) => {
                if (hold) {
                    // Unlike the other two phases, the aimed turrets keep firing through the extra
                    // 6-second wait and are only stopped when it ends.
                    StartCoroutine(boss.Wait(6, (wait) => {
                        if (wait) {
                            turretTop_2.IsEnded = true;
                            turretBot_2.IsEnded = true;
                            phase = phase.Next<Phase>();
                            Behave();
                        }
                    }));
                }
            }));
        }
    }

    IEnumerator ShieldDownTimer() {

        // The shield's scale is zeroed so that Appear can later grow it back from nothing to full
        // size.
        shield.transform.localScale = new Vector3(0, 0, 1);
        shield.SetActive(false);
        turretCore.ParsePattern();
        yield return new WaitForSeconds(shieldDownTime);
        turretCore.IsEnded = true;
        reactorBotHealth.health = reactorHP;
        reactorTopHealth.health = reactorHP;
        reactorBotHealth.gameObject.SetActive(true);
        reactorTopHealth.gameObject.SetActive(true);
        shield.SetActive(true);
        shieldUp = true;
        StartCoroutine(Appear(shield.transform));
        StartCoroutine(Appear(reactorBotHealth.transform));
        StartCoroutine(Appear(reactorTopHealth.transform));
        StartCoroutine(ChangeOpacity(0));
    }

    IEnumerator Appear(Transform trans) {

        while (trans.localScale.y != 1) {
            // Scale moves at 0.5 units per second, so going from 0 to 1 takes about 2 seconds.
            // MoveTowards lands exactly on 1, which ends the loop.
            trans.localScale = Vector3.MoveTowards(trans.localScale, new Vector3(1, 1, 1), Time.deltaTime / 2);
            yield return null;
        }
    }

    IEnumerator ChangeOpacity(float value) {

        // The RGB channels are kept from the color at the start. Only alpha is eased each frame.
        Color newColor = turretCoreOutline.color;
        while (!Mathf.Approximately(turretCoreOutline.color.a, value)) {
            // Each frame closes a fraction of the remaining gap equal to 2 × deltaTime, so the
            // fade slows as it nears the target. It stops once Mathf.Approximately treats the
            // alpha as equal to the target.
            newColor.a = Mathf.Lerp(turretCoreOutline.color.a, value, Time.deltaTime * 2);
            turretCoreOutline.color = newColor;
            yield return null;
        }
    }

}
