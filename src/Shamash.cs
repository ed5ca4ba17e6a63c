/*
 * Drives a boss through three repeating phases. In the first, it roams while its core cannon
 * fires. In the second, it makes an Arkanoid-style movement with both cannons silent. In the
 * third, it holds while its barrel cannon fires. Combat starts once the Boss component is Ready,
 * and each phase advances through callbacks and triggers the animator's NextState before calling
 * Behave again. ArmorDestroyed is called by each armor part as it falls, and it ends the boss's
 * invulnerability once no part is left.
 */
using UnityEngine;
using Pixelnest.BulletML;

[RequireComponent(typeof(Boss))]
public class Shamash : MonoBehaviour {

    public enum State { Idle, Combat, Dead };

    public enum Phase { FreeMovement, Arkanoid, Aiming };

    public State state = State.Idle;
    public Phase phase = Phase.FreeMovement;

    public BulletSourceScript coreCannon;
    public BulletSourceScript barrelCannon;

    public TextAsset ShamashAttack_1;
    public TextAsset ShamashAttack_2;

    private Health health;
    private Boss boss;
    private Animator animator;

    public GameObject[] armorParts;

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

        if (phase == Phase.FreeMovement) {
            // A pattern asset is assigned before ParsePattern so that the cannon runs this phase's
            // pattern.
            coreCannon.xmlFile = ShamashAttack_1;
            coreCannon.ParsePattern();
            StartCoroutine(boss.FreeMovement(12, 1f, (ended) => {
                if (ended) {
                    StartCoroutine(boss.Wait(2, (wait) => {
                        if (wait) {
                            coreCannon.IsEnded = true;
                            phase = phase.Next<Phase>();
                            animator.SetTrigger("NextState");
                            Behave();
                        }
                    }));
                }
            }));
        }

        if (phase == Phase.Arkanoid) {
            // Both cannons are stopped at the start of this phase, so no pattern runs during the
            // movement.
            coreCannon.IsEnded = true;
            barrelCannon.IsEnded = true;
            StartCoroutine(boss.NoidMovement(10, 1.2f, (ended) => {
                if (ended) {
                    StartCoroutine(boss.Wait(2, (wait) => {
                        if (wait) {
                            phase = phase.Next<Phase>();
                            animator.SetTrigger("NextState");
                            Behave();
                        }
                    }));
                }
            }));
        }

        if (phase == Phase.Aiming) {
            barrelCannon.xmlFile = ShamashAttack_2;
            barrelCannon.ParsePattern();
            StartCoroutine(boss.Wait(8, (hold) => {
                if (hold) {
                    barrelCannon.IsEnded = true;
                    StartCoroutine(boss.Wait(1, (wait) => {
                        if (wait) {
                            phase = phase.Next<Phase>();
                            animator.SetTrigger("NextState");
                            Behave();
                        }
                    }));
                }
            }));
        }
    }

    public void ArmorDestroyed(GameObject armorPart) {
        // Every slot holding this part is cleared, so a repeated report for the same part changes
        // nothing.
        for (int i = 0; i < armorParts.Length; i++) {
            if (armorParts[i] == armorPart) {
                armorParts[i] = null;
            }
        }
        // Any remaining part keeps the boss invulnerable. Only when every slot is null does the
        // loop fall through.
        foreach(GameObject part in armorParts) {
            if (part != null) {
                return;
            }
        }
        health.SetInvulnerability(false);
    }
       
}
