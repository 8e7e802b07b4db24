using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// Finds the game scene's targets and strikes them as a shot would.
    /// </summary>
    public static class Arena
    {
        public static CrystalController Crystal()
        {
            return GameObject.Find("shuijing").GetComponent<CrystalController>();
        }

        public static T Zombie<T>(string name) where T : AttackableTargetController
        {
            return Player.Find(name).GetComponent<T>();
        }

        public static List<AttackableTargetController> Alive()
        {
            return Object.FindObjectsOfType<AttackableTargetController>().Where(t => !(t is CrystalController) && !t.IsDied).ToList();
        }

        /// <summary>
        /// A body hit that no zombie survives.
        /// </summary>
        public static void Kill(AttackableTargetController zombie)
        {
            zombie.BeAttacked(zombie.GetComponentsInChildren<AttackablePartController>()[0], zombie.transform.position, 1000);
        }

        /// <summary>
        /// Kills the first wave once it has all spawned and waits out the rest until wave 2 plays.
        /// </summary>
        public static void ReachWaveTwo()
        {
            Player.Wait(4.1f);
            Alive().ForEach(Kill);
            Player.Wait(5.2f);
        }
    }
}
