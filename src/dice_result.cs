/*
 * Animator state hook that raises the world's cookie result event whenever the attached state
 * exits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class dice_result : StateMachineBehaviour
{
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		h.script._world.cookie_result_event();
	}
}
