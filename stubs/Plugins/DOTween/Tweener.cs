// Stand-in for the DOTween plug-in (DG.Tweening.Tweener): one tween with DOTween's default OutQuad ease.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        private readonly Transform _target;
        private readonly float _duration;
        private readonly Action _begin;
        private readonly Action<float> _apply;
        private float _delay, _elapsed;
        private bool _begun;
        private Action _onComplete;

        internal Tweener(Transform target, float duration, Action begin, Action<float> apply)
        {
            _target = target;
            _duration = duration;
            _begin = begin;
            _apply = apply;
        }

        public Tweener SetDelay(float delay)
        {
            _delay = delay;
            return this;
        }

        public Tweener OnComplete(Action action)
        {
            _onComplete = action;
            return this;
        }

        /// <summary>Advances the tween; true once it has ended or its target is gone.</summary>
        internal bool Step(float deltaTime)
        {
            if (_target == null)
            {
                return true;
            }
            _elapsed += deltaTime;
            if (_elapsed < _delay)
            {
                return false;
            }
            if (!_begun)
            {
                _begun = true;
                _begin();
            }
            float t = _duration > 0 ? Math.Min(1f, (_elapsed - _delay) / _duration) : 1f;
            // The ease is always OutQuad; unlike DOTween, this stub has no SetEase to change it.
            _apply(t * (2f - t));
            return t >= 1f;
        }

        internal void Complete()
        {
            if (_target != null)
            {
                _onComplete?.Invoke();
            }
        }
    }
}
