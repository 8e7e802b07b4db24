// Stand-in for the DOTween plug-in (DG.Tweening.DOTween): hands tweens to a hidden, kept runner.
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static TweenRunner _runner;

        public static void Init()
        {
            if (_runner == null)
            {
                var host = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(host);
                _runner = host.AddComponent<TweenRunner>();
            }
        }

        internal static Tweener Add(Tweener tween)
        {
            Init();
            _runner.Tweens.Add(tween);
            return tween;
        }
    }
}
