// Stand-in for the Unity engine: UnityEngine.ParticleSystem (playing state only), headless.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true) => Set(true, withChildren);

        public void Stop(bool withChildren = true) => Set(false, withChildren);

        public void Emit(int count)
        {
        }

        private void Set(bool playing, bool withChildren)
        {
            foreach (var system in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
            {
                system.isPlaying = playing;
            }
        }
    }
}
