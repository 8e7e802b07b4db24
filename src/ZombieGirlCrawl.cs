/*
 * Moves a crawling zombie forward along its own Z at 1 unit per second while the crawl state
 * plays, except when paused or dead.
 */
using UnityEngine;

public class ZombieGirlCrawl : StateMachineBehaviour
{
    //控制飞跃僵尸爬行速度
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if (Time.timeScale < 0.1f || animator.gameObject.GetComponent<ZombieActionController>().IsDied)
		{
			return;
		}

        animator.gameObject.transform.Translate(new Vector3(0, 0, 1f) * 1f * Time.deltaTime);
    }
}
