// Stand-in for the Unity engine: UnityEngine.Behaviour, headless.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    EnabledChanged();
                }
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;

        internal virtual void EnabledChanged()
        {
        }

        /// <summary>The engine's own per-frame work (Animator, NavMeshAgent), after the coroutines.</summary>
        internal virtual void EngineUpdate()
        {
        }
    }
}
