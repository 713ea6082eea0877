// Stand-in for Fabric.GroupComponent (Tazman-Audio Fabric): plays and stops all of its child components together.
using System.Linq;

namespace Fabric
{
    public class GroupComponent : FabricComponentBase
    {
        public override bool IsPlaying()
        {
            return ChildComponents().Any(c => c.IsPlaying());
        }

        internal override void Play()
        {
            foreach (FabricComponentBase c in ChildComponents()) c.Play();
        }

        public override void Stop()
        {
            foreach (FabricComponentBase c in ChildComponents()) c.Stop();
        }
    }
}
