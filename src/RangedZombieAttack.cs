/*
 * While the ranged attack state plays, spawns a ZombieWeapon prefab near the zombie about every
 * 0.7 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityFramework.Utilites;

public class RangedZombieAttack : StateMachineBehaviour {
    public GameObject weaponClone;
    float interval;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The first throw comes about 0.7 seconds after the state is entered, not at once.
        interval = 0.7f;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // At 0.2 s per frame the timer reads 0.5, 0.3, 0.1, then -0.1, and the fifth update
        // spawns, so each throw waits for one extra frame after the timer runs out.
        if(interval > 0)
        {
            interval -= Time.deltaTime;
           
        }
        else
        {
            interval = 0.7f;
            Vector3 zombiePosition = animator.gameObject.transform.position;
            // The offset is added to world coordinates, not the zombie's facing: 0.3 left, 0.85
            // up, 0.4 forward along world Z.
            Vector3 weaponPosition = new Vector3(zombiePosition.x - 0.3f, zombiePosition.y + 0.85f, zombiePosition.z + 0.4f);
            PrefabManager.Instantiate("ZombieWeapon", weaponPosition, Quaternion.identity);
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }
}
