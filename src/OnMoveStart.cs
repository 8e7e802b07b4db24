/*
 * When a zombie's move state begins, enables its nav agent the first time and sets its speed from
 * the config.
 */
using UnityEngine;

public class OnMoveStart : StateMachineBehaviour
{	

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Does nothing while the game is paused or after the zombie has died.
        if (Time.timeScale < 0.1f || animator.gameObject.GetComponent<ZombieActionController>().IsDied)
		{
			return;
		}
       
        var zombieClone = animator.gameObject;
        //开启NavMesh，让僵尸走位
        if (zombieClone.GetComponent<UnityEngine.NavMeshAgent>().enabled == false)
        {
            // The agent must be enabled before SetDestination, since an inactive agent cannot take
            // a destination.
            zombieClone.GetComponent<UnityEngine.NavMeshAgent>().enabled = true;
            zombieClone.GetComponent<UnityEngine.NavMeshAgent>().SetDestination(zombieClone.GetComponent<ZombieActionController>().Destination.position);
        }
        // Speed is set on every entry, which undoes the 0 set by HitComplete or
        // RockstarStandUpEnd.
        zombieClone.GetComponent<UnityEngine.NavMeshAgent>().speed = zombieClone.GetComponent<ZombieActionController>().Properties.MoveSpeed;
    }
    
}
