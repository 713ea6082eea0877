// The play flow's part of the GamePlay scene for the tests, copied from the example's builder
// (example/PlayFlowBuilder.cs), and the flow's helpers: a level started with changes to its definition and
// boosters, a shot, the dialog open on top.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SolneDex.Bubble.Dialog;
using SolneDex.Bubble.Play;

namespace SolneDex.Bubble.Tests
{

public abstract partial class World
{
    static void BuildPlayFlow(GamePlayScene scene)
    {
        Transform root = scene.transform;
        Child("PlayerActor", root).AddComponent<PlayerActor>();
        GameObject cutScenes = Child("CutScenes", root);
        PlaySceneCutSceneManager manager = cutScenes.AddComponent<PlaySceneCutSceneManager>();
        Child("GameStart", cutScenes.transform).AddComponent<GameStartCutScene>();
        Child("GameWin", cutScenes.transform).AddComponent<GameWinCutScene>();
        Child("GameLose", cutScenes.transform).AddComponent<GameLoseCutScene>();
        Child("GameSurrender", cutScenes.transform).AddComponent<GameSurrenderCutScene>();
        Set(scene.gameMode, "_cutSceneManager", manager);
        scene.bubbleFountain = Child("BubbleFountain", root).AddComponent<BubbleFountain>();
        scene.bubbleFountain.transform.position = new Vector3(0f, 0.2f, 0f);

        Transform canvas = UI("PlayCanvas", root).transform;
        canvas.gameObject.AddComponent<Canvas>();
        Transform templates = Child("Templates", root).transform;
        templates.gameObject.SetActive(false);
        BuildStatusBar(canvas);

        GameObject barObj = UI("InventoryBar", canvas);
        barObj.SetActive(false);
        PlaySceneInventory bar = barObj.AddComponent<PlaySceneInventory>();
        Set(bar, "canvasGroup", barObj.AddComponent<CanvasGroup>());
        Set(bar, "_highlightRoot", UI("HighlightRoot", canvas));
        foreach (var name in new[] { InventoryItemType.Name.FireBubble, InventoryItemType.Name.LavaBubble })
        {
            Button button = Btn("Item", UI("Slot" + name, barObj.transform).transform);
            InventoryItem item = button.gameObject.AddComponent<InventoryItem>();
            item.type = name;
            Set(item, "_countText", UI<Text>("Count", button.transform));
            Set(item, "_blockedMask", UI("Blocked", button.transform));
            button.onClick.AddListener(item.OnClick);
        }
        barObj.SetActive(true);
        scene.inventoryBar = bar;

        GameObject tutorials = UI("Tutorials", canvas);
        tutorials.SetActive(false);
        GameObject firstObj = UI("FirstStartTutorial", tutorials.transform);
        firstObj.SetActive(false);
        FirstStartTutorial first = firstObj.AddComponent<FirstStartTutorial>();
        first.m_levelIndex = 1;
        Set(first, "_canvasGroup", firstObj.AddComponent<CanvasGroup>());
        Animation fingerAnim = UI("Finger", firstObj.transform).AddComponent<Animation>();
        fingerAnim.clip = new AnimationClip { name = "MoveFinger" };
        Set(first, "_fingerAnimation", fingerAnim);
        GameObject inventoryObj = UI("InventoryTutorial", tutorials.transform);
        inventoryObj.SetActive(false);
        InventoryTutorial inventory = inventoryObj.AddComponent<InventoryTutorial>();
        inventory.m_levelIndex = 3;
        Set(inventory, "_itemType", InventoryItemType.Name.FireBubble);
        tutorials.AddComponent<TutorialManager>();
        tutorials.SetActive(true);

        GameObject dialogs = UI("Dialogs", canvas);
        DialogManager dialogManager = dialogs.AddComponent<DialogManager>();
        dialogManager.dialogRoot = dialogs.transform;
        SimpleDialog simple = DialogTemplate<SimpleDialog>("SimpleDialog", templates);
        foreach (DialogType.Type type in new[] { DialogType.Type.Win, DialogType.Type.SimpleWin, DialogType.Type.Lose,
            DialogType.Type.SimpleLose, DialogType.Type.FreeVideoAds, DialogType.Type.QuitLevel, DialogType.Type.PlotDialog })
            Entry(dialogManager, type, simple);
        ReplenishmentDialog replenishment = DialogTemplate<ReplenishmentDialog>("ReplenishmentDialog", templates);
        Entry(dialogManager, DialogType.Type.Replenishment, replenishment);
        Entry(dialogManager, DialogType.Type.LoseReplenishment, replenishment);

        var prefabs = (List<EntityBase>)Get(scene.prefabFactory, "_prefabs");
        Award10BubbleVisualEffect award10 = Prefab<Award10BubbleVisualEffect>();
        Set(award10, "_spriteRender_10", Child("Sprite10", award10.transform).AddComponent<SpriteRenderer>());
        Set(award10, "_speed", 8f);
        Set(award10, "_speedVariant", 1f);
        AwardEffectEntity piece = Prefab<AwardEffectEntity>();
        Set(piece, "m_animation", piece.gameObject.AddComponent<Animation>());
        Set(piece, "_speed", 1f);
        AlphaPlane plane = Prefab<AlphaPlane>();
        Set(plane, "_meshRender", plane.gameObject.AddComponent<MeshRenderer>());
        Set(plane, "_meshFilter", plane.gameObject.AddComponent<MeshFilter>());
        Set(plane, "_material", new Material(Shader.Find("Sprites/Default")));
        LavaEffectEntity lava = Prefab<LavaEffectEntity>();
        lava.gameObject.AddComponent<MeshFilter>();
        Set(lava, "lavaTexList", new List<Texture2D> { new Texture2D(70, 70), new Texture2D(70, 70) });
        Set(lava, "_material", new Material(Shader.Find("Sprites/Default")));
        Set(lava, "_meshRender", lava.gameObject.AddComponent<MeshRenderer>());
        Set(lava, "_phsicsBody", lava.gameObject.AddComponent<Rigidbody2D>());
        Set(lava, "_duration", 0.5f);
        prefabs.AddRange(new EntityBase[] { award10, piece, plane, lava, Logic<LavaBubbleLogic>() });
        BoosterRender render = Render<BoosterRender>();
        render.type = BubbleType.Type.LavaBubble;
        prefabs.Add(render);
    }

    // The lava shot's render for the tests; the special shots' own render comes with the special bubbles' part.
    public class BoosterRender : TroubledBaseBubbleRender
    {
        public BubbleType.Type type;
        public override BubbleType.Type bubbleType { get { return type; } }
    }

    // The start, with the map, then the level as the map's play dialog starts it, its definition changed first.
    protected static GamePlayScene StartLevel(int level, Action<LevelDefinition> change = null, params PreGameBoosterType[] boosters)
    {
        LaunchMap();
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(holder);
        s_prefabs = holder.transform;
        SceneManager.RegisterScene("GamePlay", BuildGamePlay);
        var definition = LevelDefinition.Load(level);
        if (change != null)
            change(definition);
        var settings = new PlaySceneEntrySettings { LevelIndex = level, LevelDefinition = definition, PreGameBooster = boosters.ToList() };
        SceneManagerService.Instance.LoadScene(SceneInfo.Type.GamePlay, settings, 0f);
        Run(3f);
        return GamePlayScene.Instance;
    }

    // Drags from the first slot toward the world point and lets go there.
    protected static void Fire(GamePlayScene scene, Vector2 target)
    {
        var turret = (BubbleTurret)scene.bubbleShooter.m_bubbleTurret;
        var touch = new PointerEventData(null) { position = scene.mainCamera.WorldToScreenPoint(target), dragging = true };
        turret.OnPointerDown(touch);
        turret.OnPointerMove(touch);
        turret.OnPointerUp(touch);
    }

    // The dialog on top, still taking input.
    protected static Dialog.Dialog TopDialog()
    {
        return UnityEngine.Object.FindObjectsOfType<Dialog.Dialog>().LastOrDefault(d => d.GetComponent<CanvasGroup>().interactable);
    }

    protected static PlayerProfile Profile { get { return UserProfileManager.Instance.GetPlayer(); } }
}
}
