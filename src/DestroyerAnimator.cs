/*
 * Deactivates the animated GameObject as soon as the state carrying this behaviour is entered.
 */
using UnityEngine;

public class DestroyerAnimator : StateMachineBehaviour {
	
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		animator.gameObject.SetActive(false);
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){}

}
