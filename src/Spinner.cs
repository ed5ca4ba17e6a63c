/*
 * Drives a boss with two cannons through three phases in turn. In the first, it moves to a screen
 * position and fires the same pattern from both cannons while moving top to bottom. In the second,
 * it roams freely while both cannons fire a shared pattern. In the third, it moves near the
 * right-centre and fires a separate pattern from each cannon. Combat starts once the Boss
 * component is Ready, and each phase stops both cannons and advances through callbacks before
 * calling Behave again.
 */
using UnityEngine;
using Pixelnest.BulletML;

[RequireComponent(typeof(Boss))]
public class Spinner : MonoBehaviour {

    public enum State { Idle, Combat, Dead };

    public enum Phase { TopDown, FreeMovement, HoldCenter };

    public State state = State.Idle;
    public Phase phase = Phase.TopDown;

    public BulletSourceScript cannonTop;
    public BulletSourceScript cannonBot;

    public TextAsset spinnerAttack_1;
    public TextAsset spinnerTopDown;
    public TextAsset spinnerFreeMovementTop;
    public TextAsset spinnerFreeMovementBot;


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

        if (phase == Phase.TopDown) {
            StartCoroutine(boss.MoveToScreenPosition(0.8f, 0.8f, 4, (ended) => {
                if (ended) {

                    // Both cannons get the same asset and start together, so the top and bottom
                    // fire identical patterns.
                    cannonTop.xmlFile = spinnerAttack_1;
                    cannonTop.ParsePattern();
                    cannonBot.xmlFile = spinnerAttack_1;
                    cannonBot.ParsePattern();
                    StartCoroutine(boss.TopDownMovement(8, 0.6f, (attack) => {
                        if (attack) {
                            cannonTop.IsEnded = true;
                            cannonBot.IsEnded = true;
                            StartCoroutine(boss.Wait(2, (wait) => {
                                if (wait) {
                                    phase = phase.Next<Phase>();
                                    Behave();
                                }
                            }));
                        }
                    }));
                }
            }));
        }

        if (phase == Phase.FreeMovement) {
            // This phase loads spinnerTopDown, whereas the top-down phase above uses
            // spinnerAttack_1.
            cannonTop.xmlFile = spinnerTopDown;
            cannonTop.ParsePattern();
            cannonBot.xmlFile = spinnerTopDown;
            cannonBot.ParsePattern();
            StartCoroutine(boss.FreeMovement(5, 0.5f, (ended) => {
                if (ended) {
                    cannonTop.IsEnded = true;
                    cannonBot.IsEnded = true;
                    StartCoroutine(boss.Wait(2, (wait) => {
                        if (wait) {
                            phase = phase.Next<Phase>();
                            Behave();
                        }
                    }));
                }
            }));
        }

        if (phase == Phase.HoldCenter) {
            // The move goes to 0.9 on the first argument, further than the 0.8 used when the first
            // phase opens.
            StartCoroutine(boss.MoveToScreenPosition(0.9f, 0.5f, 4, (ended) => {
                if (ended) {
                    // This is the only phase in which the two cannons run different patterns:
                    // spinnerFreeMovementTop on the top cannon and spinnerFreeMovementBot on the
                    // bottom.
                    cannonTop.xmlFile = spinnerFreeMovementTop;
                    cannonTop.ParsePattern();
                    cannonBot.xmlFile = spinnerFreeMovementBot;
                    cannonBot.ParsePattern();
                    // Both cannons keep firing through the 10-second and 4-second waits, 14
                    // seconds in all, before they are stopped.
                    StartCoroutine(boss.Wait(10, (hold) => {
                        if (hold) {
                            StartCoroutine(boss.Wait(4, (wait) => {
                                if (wait) {
                                    cannonTop.IsEnded = true;
                                    cannonBot.IsEnded = true;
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
