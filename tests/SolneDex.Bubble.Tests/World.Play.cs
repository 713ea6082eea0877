// The play scene for the tests: the example's GamePlay builder (linked from example/), and a level started in it.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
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
        return LoadLevel(level, definition ?? LevelDefinition.Load(level), seconds);
    }

    // Loads the level as the map's play dialog does, with the boosters chosen there.
    protected static GamePlayScene LoadLevel(int level, LevelDefinition definition, float seconds, params PreGameBoosterType[] boosters)
    {
        var settings = new PlaySceneEntrySettings { LevelIndex = level, LevelDefinition = definition, PreGameBooster = boosters.ToList() };
        SceneManagerService.Instance.LoadScene(SceneInfo.Type.GamePlay, settings, 0f);
        Run(seconds);
        return GamePlayScene.Instance;
    }

    // A touch on the turret at a world point, as the scene's event trigger hands it on.
    protected static PointerEventData Pointer(Vector2 world, bool dragging = false)
    {
        var screen = GamePlayScene.Instance.mainCamera.WorldToScreenPoint(world);
        return new PointerEventData(null) { position = screen, dragging = dragging };
    }

    protected static BubbleTurret Turret(GamePlayScene scene)
    {
        return (BubbleTurret)scene.bubbleShooter.m_bubbleTurret;
    }

    protected static Vector2 FirstSlot(GamePlayScene scene)
    {
        return scene.bubbleShooter.GetFirstSlotPosition();
    }

    // Drags from the first slot toward the world point and lets go there, as a player does on the turret.
    protected static BubbleLogicEntity Shoot(GamePlayScene scene, Vector2 target)
    {
        var turret = Turret(scene);
        var shot = scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First);
        var touch = Pointer(target);
        turret.OnPointerDown(touch);
        touch.dragging = true;
        turret.OnPointerMove(touch);
        turret.OnPointerUp(touch);
        return shot;
    }

    // No exception in the run; else the first ones are the assertion's message.
    protected static void NoErrors()
    {
        Xunit.Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions.Select(e => e.ToString()).Take(2)));
    }
}
}
