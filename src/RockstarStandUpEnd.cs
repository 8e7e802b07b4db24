/*
 * When the stand-up state ends, makes a type 2 zombie hittable and walkable by turning its
 * colliders back on and giving it a new nav agent.
 */
using UnityEngine;

public class RockstarStandUpEnd : StateMachineBehaviour {

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var colliders = animator.gameObject.GetComponentsInChildren<CapsuleCollider>();
        for (var i = 0; i < colliders.Length; i++)
        {
            // Undoes the collider disabling done at spawn in
            // GameSceneController.InstantiateZombie.
            colliders[i].enabled = true;
        }

        var zombieClone = animator.gameObject;
        // A new agent is added on each entry to this state.
        zombieClone.AddComponent<UnityEngine.NavMeshAgent>();
        var navMeshAgent = zombieClone.GetComponent<UnityEngine.NavMeshAgent>();
        navMeshAgent.radius = 0.3f;
        navMeshAgent.height = 1.6f;
        navMeshAgent.stoppingDistance = 2f;
        navMeshAgent.acceleration = 10;
        // Speed 0 leaves the agent pathing but still; OnMoveStart later sets the configured speed.
        navMeshAgent.speed = 0;
        navMeshAgent.SetDestination(zombieClone.GetComponent<ZombieActionController>().Destination.position);
        // The controller is handed the new agent so it can use it.
        zombieClone.GetComponent<ZombieActionController>().NavMeshAgent = navMeshAgent;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
