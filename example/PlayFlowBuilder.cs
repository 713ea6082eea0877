// The play flow's part of the GamePlay scene, as the editor's files would hold it: the player, the cut scenes
// under their manager, the fountain, and a canvas with the status bar, the inventory bar, the tutorials and the
// dialog root with the play scene's dialog templates; the prefabs of the ten-bubble booster. No game logic.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SolneDex.Bubble;
using SolneDex.Bubble.Dialog;
using SolneDex.Bubble.Play;

public static partial class Program
{
    /// <summary>
    /// BuildGamePlay calls this while its root is still off and turns the root on afterwards, so
    /// everything built here wakes together with the scene. scene.gameMode and scene.prefabFactory
    /// must already be set, because the first is written into and the second is read from.
    /// </summary>
    static void BuildPlayFlow(GamePlayScene scene)
    {
        Transform root = scene.transform;
        Child("PlayerActor", root).AddComponent<PlayerActor>();

        GameObject cutScenes = Child("CutScenes", root);
        // The four cut scenes are children of the manager's object, and the manager is given no
        // list here.
        PlaySceneCutSceneManager manager = cutScenes.AddComponent<PlaySceneCutSceneManager>();
        Child("GameStart", cutScenes.transform).AddComponent<GameStartCutScene>();
        Child("GameWin", cutScenes.transform).AddComponent<GameWinCutScene>();
        Child("GameLose", cutScenes.transform).AddComponent<GameLoseCutScene>();
        Child("GameSurrender", cutScenes.transform).AddComponent<GameSurrenderCutScene>();
        // The game mode, not the scene, holds the cut scene manager.
        Set(scene.gameMode, "_cutSceneManager", manager);
        scene.bubbleFountain = Child("BubbleFountain", root).AddComponent<BubbleFountain>();
        // A world position 0.2 above the origin.
        scene.bubbleFountain.transform.position = new Vector3(0f, 0.2f, 0f);

        Transform canvas = UI("PlayCanvas", root).transform;
        // The Canvas component is added before BuildInventoryBar, which reads it back with
        // GetComponent.
        canvas.gameObject.AddComponent<Canvas>();
        Transform templates = Child("Templates", root).transform;
        // The dialog templates go under this inactive holder.
        templates.gameObject.SetActive(false);
        // The return value is dropped, so this status bar is reached only through the hierarchy,
        // not through a field of the scene.
        BuildStatusBar(canvas);
        scene.inventoryBar = BuildInventoryBar(canvas);
        BuildTutorials(canvas);
        BuildPlayDialogs(canvas, templates);

        // The cast holds because BuildFactory stored a List<EntityBase> under _prefabs; the two
        // booster prefabs are appended after the factory was built.
        List<EntityBase> prefabs = (List<EntityBase>)Get(scene.prefabFactory, "_prefabs");
        Award10BubbleVisualEffect award10 = Prefab<Award10BubbleVisualEffect>();
        Set(award10, "_spriteRender_10", Child("Sprite10", award10.transform).AddComponent<SpriteRenderer>());
        // The ten-bubble effect uses a speed of 8 with a variant of 1.
        Set(award10, "_speed", 8f);
        Set(award10, "_speedVariant", 1f);
        award10.m_spawnRadius = 0.5f;
        prefabs.Add(award10);
        AwardEffectEntity piece = Prefab<AwardEffectEntity>();
        Animation pieceAnim = piece.gameObject.AddComponent<Animation>();
        // The clip is named "Main" and holds no curves.
        pieceAnim.clip = new AnimationClip { name = "Main" };
        Set(piece, "m_animation", pieceAnim);
        Set(piece, "_speed", 1f);
        prefabs.Add(piece);
    }

    // The boosters' bar: a slot for each booster holding its item (count, lock, tap), and the highlight root
    // that a tutorial lifts an item into.
    static PlaySceneInventory BuildInventoryBar(Transform canvas)
    {
        GameObject barObj = UI("InventoryBar", canvas);
        barObj.SetActive(false);
        PlaySceneInventory bar = barObj.AddComponent<PlaySceneInventory>();
        Set(bar, "canvasGroup", barObj.AddComponent<CanvasGroup>());
        // The highlight root is made directly under the canvas, beside the bar rather than inside
        // it, and before any slot.
        Set(bar, "_highlightRoot", UI("HighlightRoot", canvas));
        Set(bar, "_thisCanvas", canvas.GetComponent<Canvas>());
        // One slot for each of the five types, named "Slot" plus the type, for example
        // "SlotFireBubble".
        InventoryItemType.Name[] names = { InventoryItemType.Name.FireBubble, InventoryItemType.Name.LavaBubble,
            InventoryItemType.Name.RainbowBuble, InventoryItemType.Name.BombBubble, InventoryItemType.Name.MagicBottle };
        foreach (InventoryItemType.Name name in names)
        {
            Transform slot = UI("Slot" + name, barObj.transform).transform;
            ((RectTransform)slot).sizeDelta = new Vector2(120, 120);
            Button button = Btn("Item", slot);
            InventoryItem item = button.gameObject.AddComponent<InventoryItem>();
            item.type = name;
            Set(item, "_countText", UI<Text>("Count", button.transform));
            GameObject mask = UI("Blocked", button.transform);
            // The blocked mask starts hidden.
            mask.SetActive(false);
            Set(item, "_blockedMask", mask);
            // Each button calls the OnClick of its own InventoryItem.
            button.onClick.AddListener(item.OnClick);
        }
        barObj.SetActive(true);
        return bar;
    }

    // The first-start finger (level 1) and the booster tutorial (level 3, the fire bubble), hidden until shown.
    static void BuildTutorials(Transform canvas)
    {
        GameObject tutorials = UI("Tutorials", canvas);
        // The root and both tutorials start off; turning the root on at the end leaves the two
        // tutorials off, since their own flags stay false.
        tutorials.SetActive(false);
        GameObject firstObj = UI("FirstStartTutorial", tutorials.transform);
        firstObj.SetActive(false);
        FirstStartTutorial first = firstObj.AddComponent<FirstStartTutorial>();
        // The finger tutorial is set to level index 1.
        first.m_levelIndex = 1;
        Set(first, "_canvasGroup", firstObj.AddComponent<CanvasGroup>());
        Image finger = UI<Image>("Finger", firstObj.transform);
        Animation fingerAnim = finger.gameObject.AddComponent<Animation>();
        // The clip is named "MoveFinger" and holds no curves.
        fingerAnim.clip = new AnimationClip { name = "MoveFinger" };
        Set(first, "_fingerImage", finger);
        Set(first, "_fingerAnimation", fingerAnim);
        GameObject inventoryObj = UI("InventoryTutorial", tutorials.transform);
        inventoryObj.SetActive(false);
        InventoryTutorial inventory = inventoryObj.AddComponent<InventoryTutorial>();
        inventory.m_levelIndex = 3;
        // The booster tutorial (level index 3) points at the fire bubble, the type of the first
        // inventory slot.
        Set(inventory, "_itemType", InventoryItemType.Name.FireBubble);
        // TutorialManager is added last, while its object is still off, so it wakes after both
        // tutorials exist.
        tutorials.AddComponent<TutorialManager>();
        tutorials.SetActive(true);
    }

    static void BuildPlayDialogs(Transform canvas, Transform templates)
    {
        DialogManager manager = DialogRoot(canvas);
        SimpleDialog simple = DialogTemplate<SimpleDialog>("SimpleDialog", templates);
        // The replenishment template below is shared by two dialog types, just as the simple
        // template is shared by six.
        ReplenishmentDialog replenishment = DialogTemplate<ReplenishmentDialog>("ReplenishmentDialog", templates);
        foreach (DialogType.Type type in new[] { DialogType.Type.Win, DialogType.Type.SimpleWin, DialogType.Type.Lose,
            DialogType.Type.SimpleLose, DialogType.Type.FreeVideoAds, DialogType.Type.QuitLevel })
            Entry(manager, type, simple);
        Entry(manager, DialogType.Type.Replenishment, replenishment);
        Entry(manager, DialogType.Type.LoseReplenishment, replenishment);
    }
}
