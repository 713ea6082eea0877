// The map for the tests: the example's scene builders (linked from example/), started as the game starts.
using SolneDex.Bubble;

namespace SolneDex.Bubble.Tests
{

public abstract partial class World
{
    // The start with the map: the services come up and the Level scene opens; then the map's intro runs.
    protected static LevelScene LaunchMap(float seconds = 1.5f)
    {
        Program.RegisterScenes();
        AudioTree();
        Make<GameLauncher>();
        Run(seconds);
        return LevelScene.Instance;
    }

    // The level's record, open with its stars, as a played level leaves it.
    protected static void Unlock(int level, int stars = 0)
    {
        UnityEngine.PlayerPrefs.SetString("Level_" + level, "{\"isLocked\":false,\"stars\":" + stars + "}");
    }
}
}
