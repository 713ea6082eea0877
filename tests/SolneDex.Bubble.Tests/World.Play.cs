// The play scene for the tests: the example's GamePlay builder (linked from example/), and a level started in it.
using SolneDex.Bubble.Play;

namespace SolneDex.Bubble.Tests
{

public abstract partial class World
{
    // Registers the scenes and starts the level as the map's play dialog does.
    protected static GamePlayScene PlayLevel(int level, LevelDefinition definition = null, float seconds = 2f)
    {
        Program.RegisterScenes();
        AudioTree();
        var settings = new PlaySceneEntrySettings { LevelIndex = level, LevelDefinition = definition ?? LevelDefinition.Load(level) };
        SceneManagerService.Instance.LoadScene(SceneInfo.Type.GamePlay, settings, 0f);
        Run(seconds);
        return GamePlayScene.Instance;
    }
}
}
