/*
 * When the idle state ends, raises the zombie, enables its nav agent with the controller's
 * destination and turns it toward a fixed point.
 */
using UnityEngine;

public class ZombieGirlIdleEnd : StateMachineBehaviour
{
    //让飞跃僵尸在爬行动作后站起来，并移动
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        var zombieClone = animator.gameObject;
        // Lifts 1.8 units along the zombie's own Y, from the crawl height.
        zombieClone.transform.Translate(new Vector3(0, 1.8f, 0));
        // The agent was disabled at spawn and must be enabled before SetDestination can take a
        // path.
        zombieClone.GetComponent<UnityEngine.NavMeshAgent>().enabled = true;
        zombieClone.GetComponent<UnityEngine.NavMeshAgent>().SetDestination(zombieClone.GetComponent<ZombieActionController>().Destination.position);
        zombieClone.transform.LookAt(new Vector3(0, 0, 9.89f));
    }
}
