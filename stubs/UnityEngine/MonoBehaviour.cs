// Stand-in for the Unity engine: UnityEngine.MonoBehaviour, headless.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _awoken, _enabledCalled, _started, _startQueued;

        internal override void EnabledChanged()
        {
            if (!_awoken || !gameObject.activeInHierarchy)
            {
                return;
            }
            if (enabled)
            {
                Engine.Enable(this);
            }
            else
            {
                Engine.Disable(this);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

        public Coroutine StartCoroutine(string methodName) => Begin(null, methodName);

        public void StopCoroutine(string methodName)
        {
            foreach (var c in Engine.Coroutines)
            {
                if (c.Owner == this && c.Method == methodName)
                {
                    c.Done = true;
                }
            }
        }

        private Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            routine ??= Engine.Send(this, methodName) as IEnumerator;
            return routine == null ? null : new Coroutine(this, routine, methodName);
        }
    }
}
