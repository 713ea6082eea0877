/*
 * Scene event payloads: a SceneInfo.Type name for load and unload events, and the loaded
 * BaseScene.
 */
namespace SolneDex
{
    internal struct OnLoadSceneEvent
    {
        public SceneInfo.Type name;
    }

    internal struct OnSceneLoadedEvent
    {
        public BaseScene scene;
    }

    internal struct OnUnLoadSceneEvent
    {
        public SceneInfo.Type name;
    }
}
