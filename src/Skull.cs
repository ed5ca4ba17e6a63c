/*
 * Drives a skull boss through three phases in turn. Each phase first moves the boss to a screen
 * position and then fires a pattern. The two phases toward the top and centre fire from the eye
 * cannon, and the lowest phase opens the mouth and fires from the jaw cannon. Combat starts once
 * the Boss component is Ready, and each phase finishes inside nested Move and Wait callbacks
 * before it advances the phase and calls Behave again.
 */
using UnityEngine;
using Pixelnest.BulletML;

[RequireComponent(typeof(Boss))]
public class Skull : MonoBehaviour {

    public enum State { Idle, Combat, Dead };

    public enum Phase { HoldTop, HoldCenter, HoldBot };

    public State state = State.Idle;
    public Phase phase = Phase.HoldTop;

    public BulletSourceScript eyeCannon;
    public BulletSourceScript headCannon;
    public BulletSourceScript jawCannon;

    public TextAsset skullAttack_1;
    public TextAsset skullAttack_2;
    public TextAsset skullAttack_3;

    private Health health;
    private Boss boss;
    private Animator animator;

    void Awake() {
        health = GetComponent<Health>();
        boss = GetComponent<Boss>();
        animator = GetComponent<Animator>();
    }

    void Update() {
        if (boss.state == Boss.States.Ready && state == State.Idle) {
            state = State.Combat;
            Behave();
        }
    }

    void Behave() {

        if (phase == Phase.HoldTop) {
            // Only the second position argument differs between the phases: 0.7, 0.5 and 0.3.
            StartCoroutine(boss.MoveToScreenPosition(0.8f, 0.7f, 4f, (ended) => {
                if (ended) {
                    eyeCannon.xmlFile = skullAttack_1;
                    eyeCannon.ParsePattern();
                    // The eye cannon fires through both waits, 10 seconds and then 4 seconds, so
                    // it runs for 14 seconds in total before it stops.
                    StartCoroutine(boss.Wait(10, (hold) => {
                        if (hold) {
                            StartCoroutine(boss.Wait(4, (wait) => {
                                if (wait) {
                                    eyeCannon.IsEnded = true;
                                    phase = phase.Next<Phase>();
                                    Behave();
                                }
                            }));
                        }
                    }));
                }
            }));
        }

        if (phase == Phase.HoldCenter) {
            StartCoroutine(boss.MoveToScreenPosition(0.8f, 0.5f, 4, (ended) => {
                if (ended) {
                    eyeCannon.xmlFile = skullAttack_2;
                    eyeCannon.ParsePattern();
                    StartCoroutine(boss.Wait(10, (hold) => {
                        if (hold) {
                            StartCoroutine(boss.Wait(4, (wait) => {
                                if (wait) {
                                    eyeCannon.IsEnded = true;
                                    phase = phase.Next<Phase>();
                                    Behave();
                                }
                            }));
                        }
                    }));
                }
            }));
        }

        if (phase == Phase.HoldBot) {
            StartCoroutine(boss.MoveToScreenPosition(0.8f, 0.3f, 4, (ended) => {
                if (ended) {
                    // The mouth opens before the jaw pattern starts. It closes only after the
                    // pattern has stopped and a further one-second wait has passed.
                    animator.SetTrigger("OpenMouth");
                    jawCannon.xmlFile = skullAttack_3;
                    jawCannon.ParsePattern();
                    // In this phase the jaw cannon stops after 8 seconds, ahead of the final
                    // one-second wait.
                    StartCoroutine(boss.Wait(8, (hold) => {
                        if (hold) {
                            jawCannon.IsEnded = true;
                            StartCoroutine(boss.Wait(1, (wait) => {
                                if (wait) {
                                    animator.SetTrigger("CloseMouth");
                                    phase = phase.Next<Phase>();
                                    Behave();
                                }
                            }));
                        }
                    }));
                }

            }));
        }
    }
}
