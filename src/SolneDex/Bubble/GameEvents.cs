/*
 * Event payload structs: game start with a restart flag, level setup data, status bar feature
 * flags and a loaded service.
 */
namespace SolneDex.Bubble
{
    public struct OnGameStartEvent
    {
        public bool isRestart;
    }

    internal struct OnSetupLevelDataEvent
    {
        public LevelDefinition levelDefinition;
    }

    public struct OnStatusBarChangeEvent
    {
        public int featureFlag;
    }

    internal struct OnSystemServiceLoadedEvent
    {
        public SystemService service;
    }
}
