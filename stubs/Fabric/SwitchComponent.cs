// Stand-in for Fabric.SwitchComponent (Tazman-Audio Fabric): plays the one child component chosen by SetSwitch.
namespace Fabric
{
    public class SwitchComponent : FabricComponentBase
    {
        public FabricComponentBase _selectedComponent;

        public override bool IsPlaying()
        {
            return _selectedComponent != null && _selectedComponent.IsPlaying();
        }

        internal override void Play()
        {
            if (_selectedComponent != null) _selectedComponent.Play();
        }

        public override void Stop()
        {
            if (_selectedComponent != null) _selectedComponent.Stop();
        }

        // Selects the child component of that name; while playing, the old one stops and the new one starts.
        internal bool SetSwitch(string switchName)
        {
            FabricComponentBase next = ChildComponents().Find(c => c.gameObject.name == switchName);
            if (next == null) return false;
            bool playing = IsPlaying();
            if (playing && next != _selectedComponent) _selectedComponent.Stop();
            _selectedComponent = next;
            if (playing) next.Play();
            return true;
        }
    }
}
