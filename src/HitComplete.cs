/*
 * Stops a zombie's nav agent while the hit animation state plays, then gives back its configured
 * speed when the state ends.
 */
using UnityEngine;

public class HitComplete : StateMachineBehaviour
{
    
    //控制僵尸移动，设置僵尸的移动速度
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var zombieClone = animator.gameObject;
        // Speed 0 halts the agent without clearing its path.
        zombieClone.GetComponent<UnityEngine.NavMeshAgent>().speed = 0;
        
    }
    //恢复僵尸正常移动
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var zombieClone = animator.gameObject;
        // Objects without a ZombieActionController are left alone on exit, so their agent stays at
        // speed 0.
        if(zombieClone.GetComponent<ZombieActionController>() == null)//防蜘蛛类僵尸
        {
            return;
        }
        var zombieActionController = zombieClone.GetComponent<ZombieActionController>();
        var zombieSpeed = zombieActionController.Properties.MoveSpeed;
        zombieClone.GetComponent<UnityEngine.NavMeshAgent>().speed = zombieSpeed;
        
        
        
    }
    
}
