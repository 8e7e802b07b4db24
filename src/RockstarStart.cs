/*
 * Makes the zombie face a fixed point on entering the state, then moves it forward and slightly
 * down each frame while the state plays.
 */
using UnityEngine;

public class RockstarStart : StateMachineBehaviour {

    //设置典藏摇滚僵尸的移动速度
    private float speed = 5.2f;
    //使典藏摇滚僵尸脸部朝向玩家
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.transform.LookAt(new Vector3(0f, 6.84f, 0f));
    }
    //使典藏摇滚僵尸持续移动
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Time.timeScale <= 0.1f)
        {
            return;
        }

        // In one second the zombie moves 5.2 units forward and 0.5 down in its own space.
        animator.gameObject.transform.Translate(new Vector3(0, -0.5f * Time.deltaTime, speed * Time.deltaTime));
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }
}
