// Stand-in for the Unity engine: UnityEngine.Animator (timed states from a host-built controller), headless.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private RuntimeAnimatorController _controller;
        [NonSerialized] private StateMachineBehaviour[][] _behaviours;
        [NonSerialized] private int _state = -1, _pending = -1;
        [NonSerialized] private float _time, _pendingTime;
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => _controller;
            set
            {
                _controller = value;
                _behaviours = null;
                _state = _pending = -1;
            }
        }

        /// <summary>Takes effect at the animator's next update; an unknown state is ignored.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            // The layer argument is ignored, and an unknown name is dropped without the warning
            // Unity logs.
            var index = _controller == null ? -1 : _controller.IndexOf(stateName);
            if (index >= 0)
            {
                _pending = index;
                _pendingTime = normalizedTime;
            }
        }

        /// <summary>
        /// layerIndex is ignored; every state sits on one layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(Math.Max(_state, 0));

        /// <summary>
        /// Any name is stored, where Unity warns about a parameter the controller lacks; no
        /// transition here reads these values.
        /// </summary>
        public void SetBool(string name, bool value) => _bools[name] = value;

        public bool GetBool(string name) => _bools.TryGetValue(name, out var value) && value;

        public void SetFloat(string name, float value) => _floats[name] = value;

        private AnimatorStateInfo Info(int state) =>
            _controller == null || _controller.States.Count == 0 ? default : new AnimatorStateInfo(_controller.States[state].Name, _controller.States[state].Length);

        internal override void EngineUpdate()
        {
            if (_controller == null || _controller.States.Count == 0)
            {
                return;
            }
            _behaviours ??= _controller.States.Select(s => s.Behaviours.Select(Copy).ToArray()).ToArray();
            if (_state < 0)
            {
                Switch(0, 0);
            }
            if (_pending >= 0)
            {
                var next = _pending;
                _pending = -1;
                Switch(next, _pendingTime > 0 ? _pendingTime * _controller.States[next].Length : 0);
            }
            _time += Time.deltaTime;
            var state = _controller.States[_state];
            if (_time >= state.Length)
            {
                // Only a state's Next moves on, after the state's full length; parameters never
                // trigger transitions, as Unity's conditions do.
                var next = state.Next == null ? -1 : _controller.IndexOf(state.Next);
                if (next >= 0)
                {
                    Switch(next, 0);
                }
                else if (state.Length > 0)
                {
                    _time %= state.Length;
                }
            }
            var current = _state;
            var info = Info(current);
            foreach (var b in _behaviours[current])
            {
                Engine.Guard(() => b.OnStateUpdate(this, info, 0));
            }
        }

        private void Switch(int state, float time)
        {
            if (_state >= 0)
            {
                var old = _state;
                var exit = Info(old);
                foreach (var b in _behaviours[old])
                {
                    Engine.Guard(() => b.OnStateExit(this, exit, 0));
                }
            }
            _state = state;
            _time = time;
            var enter = Info(state);
            foreach (var b in _behaviours[state])
            {
                Engine.Guard(() => b.OnStateEnter(this, enter, 0));
            }
        }

        private static StateMachineBehaviour Copy(StateMachineBehaviour template)
        {
            var copy = (StateMachineBehaviour)Activator.CreateInstance(template.GetType(), true);
            Cloner.CopyFields(template, copy, null);
            return copy;
        }
    }
}
