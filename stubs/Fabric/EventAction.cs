// Stand-in for Fabric.EventAction (Tazman-Audio Fabric): what a posted event asks its listening components to do.
namespace Fabric
{
    public enum EventAction
    {
        PlaySound,
        SetSwitch
    }
}
