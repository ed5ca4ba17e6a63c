/*
 * Animator state behaviour that deactivates the assigned object when its state exits.
 */
using UnityEngine;

public class ExplosionBehavior : StateMachineBehaviour {

    public GameObject gameObject;


    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        gameObject.SetActive(false);
    }
}
