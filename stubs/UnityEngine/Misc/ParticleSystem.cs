// Stand-in for UnityEngine.ParticleSystem (Unity engine): src only gets it as a component and calls nothing on it,
// so it has no members and no particles.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
    }
}
