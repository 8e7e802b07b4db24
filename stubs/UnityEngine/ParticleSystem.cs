// Stand-in for the Unity engine: UnityEngine.ParticleSystem (nothing to draw), headless.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Play(bool withChildren = true)
        {
        }

        public void Stop(bool withChildren = true)
        {
        }

        public void Emit(int count)
        {
        }
    }
}
