// Stand-in for the DOTween plug-in (its hidden component): advances the tweens on scaled time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class TweenRunner : MonoBehaviour
    {
        internal readonly List<Tweener> Tweens = new List<Tweener>();

        private void Update()
        {
            foreach (var tween in Tweens.ToArray())
            {
                if (tween.Step(Time.deltaTime))
                {
                    Tweens.Remove(tween);
                    tween.Complete();
                }
            }
        }
    }
}
