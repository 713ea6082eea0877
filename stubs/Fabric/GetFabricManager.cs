// Stand-in for Fabric.GetFabricManager (Tazman-Audio Fabric): the accessor for the scene's FabricManager.
namespace Fabric
{
    public class GetFabricManager
    {
        public static FabricManager Instance()
        {
            return FabricManager.Instance;
        }
    }
}
