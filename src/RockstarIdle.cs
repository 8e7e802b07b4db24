/*
 * While the idle state plays, drops the zombie down its own Y axis until it is near the ground,
 * then snaps it to height and switches to the Down animation.
 */
using UnityEngine;

public class RockstarIdle : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }
    

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var zombieClone = animator.gameObject;
		// Halts the fall while the game is paused or after the zombie has died.
		if (Time.timeScale < 0.1f || zombieClone.GetComponent<ZombieActionController>().IsDied)
		{
			return;
		}

        //控制僵尸移动直到倒在地面上
        if (zombieClone.transform.position.y > 0.36f)
        {
            // Fall speed grows as the zombie gets lower: at y 5 it is (7 - 5) * 5 = 10 units a
            // second, and at y 1 it is 30.
            var ySpeed = (7f - zombieClone.transform.position.y) * 5;
            zombieClone.transform.Translate(new Vector3(0, -ySpeed * Time.deltaTime, 0));
        }
        else
        {
            // The check reads world Y, but the snap writes local Y of 0.2.
            zombieClone.transform.localPosition = new Vector3(zombieClone.transform.localPosition.x, 0.2f,
                zombieClone.transform.localPosition.z);
            animator.Play("Down");
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }



}
