/*
 * Animator state behaviour whose state-exit callback is overridden to do nothing.
 */
using UnityEngine;

public class StateBehavior : StateMachineBehaviour
{
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}
}
