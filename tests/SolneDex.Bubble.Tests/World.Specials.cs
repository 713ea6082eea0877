// The GamePlay scene with the special bubbles' parts, copied from the example
// (example/PlaySceneBuilder.cs and example/SpecialPrefabs.cs), and the few steps the special tests share.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using SolneDex.Bubble.Play;
using SolneDex.Bubble.Widget;
using UnityEngine.SceneManagement;

namespace SolneDex.Bubble.Tests
{

public abstract partial class World
{
    // The level of the data files started as the map's play dialog does, in the scene with the specials.
    protected static GamePlayScene PlaySpecials(int level, float seconds = 2f)
    {
        AudioTree();
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        Object.DontDestroyOnLoad(holder);
        s_prefabs = holder.transform;
        SceneManager.RegisterScene("GamePlay", () => { BuildGamePlay(); BuildSpecials(); });
        var settings = new PlaySceneEntrySettings { LevelIndex = level, LevelDefinition = LevelDefinition.Load(level) };
        SceneManagerService.Instance.LoadScene(SceneInfo.Type.GamePlay, settings, 0f);
        Run(seconds);
        return GamePlayScene.Instance;
    }

    protected static BubbleLogicEntity At(GamePlayScene scene, int row, int col)
    {
        var item = scene.gameLevel.levelData.GetLevelItemInfo(GameLevel.LevelCellToCubic(row, col));
        return item == null ? null : item.Owner.m_bubbleLogic;
    }

    protected static Vector3 CellPosition(GamePlayScene scene, int row, int col)
    {
        return scene.gameLevel.CubicToWorldPosition(GameLevel.LevelCellToCubic(row, col));
    }

    // The shot loaded first, of the colour (and the type, as the inventory bar loads a booster).
    protected static BubbleLogicEntity Load(GamePlayScene scene, BubbleColor.Color color, BubbleType.Type type = BubbleType.Type.RegularBubble)
    {
        if (type != BubbleType.Type.RegularBubble)
        {
            scene.Publish(new OnPlayerClickInventoryItemEvent { bubbleType = type });
            Run(0.5f);
        }
        var bubble = scene.bubbleShooter.GetBubbleAmmoInSlot(BubbleSlotName.First);
        if (color != BubbleColor.Color.None)
            bubble.SetColor(color);
        return bubble;
    }

    // Drags from the turret toward the world point, lets go there and lets the shot play out.
    protected static void ShootAt(GamePlayScene scene, Vector3 target, float seconds = 3f)
    {
        var turret = (BubbleTurret)scene.bubbleShooter.m_bubbleTurret;
        var screen = scene.mainCamera.WorldToScreenPoint(target);
        turret.OnPointerDown(new PointerEventData(null) { position = screen });
        turret.OnPointerMove(new PointerEventData(null) { position = screen, dragging = true });
        turret.OnPointerUp(new PointerEventData(null) { position = screen, dragging = true });
        Run(seconds);
    }

    static void BuildSpecials()
    {
        GamePlayScene scene = GamePlayScene.Instance;
        AddSpecialPrefabs((List<EntityBase>)Get(scene.prefabFactory, "_prefabs"));
        foreach (BubbleEntityData data in (List<BubbleEntityData>)Get(Object.FindObjectOfType<BubbleEntityManager>(), "_entityDatas"))
        {
            if (data.bubbleType == BubbleType.Type.GhostBubble)
                Set(data, "_invincible", true);
            if (data.bubbleType == BubbleType.Type.BlackHoleBubble)
                Set(data, "_defaultHealth", 3);
        }

        GameObject services = scene.gameMode.gameObject;
        services.AddComponent<DragonLogic>();
        services.AddComponent<ChameleonBubbleManager>();
        services.AddComponent<FrogBubbleManager>();
        BubbleGadgetManager gadgets = services.AddComponent<BubbleGadgetManager>();
        GameObject gadgetPoint = Child("GadgetPoint", scene.objectRoot.transform);
        gadgetPoint.transform.position = new Vector3(1.6f, 4f, 0f);
        Set(gadgets, "_spawnPoint", gadgetPoint.transform);
        Set(gadgets, "_maxHitCount", 2);
        PipiFriendManager pipi = services.AddComponent<PipiFriendManager>();
        Set(pipi, "_helperPoint", Child("PipiPoint", scene.playSceneUI.transform).transform);

        Object.DestroyImmediate(scene.gameMode.m_gamePlayTarget);
        CollectionGameTarget target = services.AddComponent<CollectionGameTarget>();
        target.TargetDefaultScale = new Vector3(0.6f, 0.6f, 1f);
        scene.gameMode.m_gamePlayTarget = target;

        UIProgressBar bar = scene.playSceneUI.uiProgressBar;
        bar.barStars = new StarProgressBarStar[bar.starScores.Length];
        for (int i = 0; i < bar.barStars.Length; i++)
        {
            GameObject star = Child("Star" + i, bar.transform);
            star.transform.position = new Vector3(-1f + i, 10.2f, 0f);
            bar.barStars[i] = star.AddComponent<StarProgressBarStar>();
            Set(bar.barStars[i], "imageToggle", star.AddComponent<Toggle>());
        }
    }

    static void AddSpecialPrefabs(List<EntityBase> prefabs)
    {
        AlphaPlane plane = Prefab<AlphaPlane>();
        Set(plane, "_meshRender", plane.gameObject.AddComponent<MeshRenderer>());
        Set(plane, "_meshFilter", plane.gameObject.AddComponent<MeshFilter>());
        Set(plane, "_material", new Material(Shader.Find("Sprites/Default")));
        prefabs.Add(plane);
        BalloonEntity balloon = Prefab<BalloonEntity>();
        Set(balloon, "_spriteRender", balloon.gameObject.AddComponent<SpriteRenderer>());
        Set(balloon, "_rigidBody2d", balloon.gameObject.AddComponent<Rigidbody2D>());
        prefabs.Add(balloon);
        GameObject grid = Child("EmptyGridEntity", s_prefabs);
        grid.AddComponent<Rigidbody2D>();
        grid.AddComponent<CircleCollider2D>();
        EmptyGridEntity empty = grid.AddComponent<EmptyGridEntity>();
        Set(empty, "spriteRender", grid.AddComponent<SpriteRenderer>());
        grid.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("EmptyGrid");
        prefabs.Add(empty);
        PointForceEntity force = Prefab<PointForceEntity>();
        Set(force, "_maskAttached", (LayerMask)(1 << AttachedLayer));
        Set(force, "_maskHanged", (LayerMask)(1 << 10));
        prefabs.Add(force);
        FireBubbleShootable fire = Prefab<FireBubbleShootable>();
        Set(fire, "_mask", (LayerMask)((1 << AttachedLayer) | (1 << WallLayer)));
        prefabs.Add(fire);

        prefabs.Add(Logic<ChameleonBubbleLogic>());
        prefabs.Add(Render<ChameleonBubbleRender>());
        prefabs.Add(Logic<ExplosiveSmallBubbleLogic>("m_targetMask", (LayerMask)(1 << AttachedLayer)));
        prefabs.Add(Render<ExplosiveSmallBubbleRender>());
        prefabs.Add(Logic<LightBubbleLogic>());
        prefabs.Add(Render<LightBubbleRender>());
        prefabs.Add(Logic<Award3BubbleLogic>());
        prefabs.Add(Render<Award3BubbleRender>());
        prefabs.Add(Logic<FrogBubbleLogic>());
        prefabs.Add(Render<FrogBubbleRender>());
        prefabs.Add(Logic<Grid1AnimBubbleLogic>());
        prefabs.Add(Logic<Grid3AnimBubbleLogic>());
        prefabs.Add(Logic<Grid6AnimBubbleLogic>());
        prefabs.Add(Logic<DragonShieldBubbleLogic>());
        foreach (var type in new[] { BubbleType.Type.Grid1AnimBubble, BubbleType.Type.Grid3AnimBubble, BubbleType.Type.Grid6AnimBubble, BubbleType.Type.DragonShieldBubble })
        {
            MultiGridAnimBubbleRender animal = type == BubbleType.Type.DragonShieldBubble ? Render<DragonShieldBubbleRender>() : Render<MultiGridAnimBubbleRender>();
            Set(animal, "_bubbleType", type);
            Set(animal, "_gridBubble", Child("GridBubble", animal.transform));
            Set(animal, "_savedAnim", animal.gameObject.AddComponent<Animation>());
            if (animal is DragonShieldBubbleRender)
                Set(animal, "_colorfulEffect", Child("Colorful", animal.transform));
            prefabs.Add(animal);
        }
        foreach (var type in new[] { BubbleType.Type.BrickBubble, BubbleType.Type.GhostBubble, BubbleType.Type.BlackHoleBubble,
            BubbleType.Type.WindMillBubble, BubbleType.Type.BombBubble, BubbleType.Type.FireBubble, BubbleType.Type.LavaBubble,
            BubbleType.Type.RainbowBubble, BubbleType.Type.AssimilateBubble })
        {
            SpriteBubbleRender render = Render<SpriteBubbleRender>();
            Set(render, "_bubbleType", type);
            prefabs.Add(render);
        }
        prefabs.Add(Logic<BrickBubbleLogic>());
        prefabs.Add(Logic<GhostBubbleLogic>());
        prefabs.Add(Logic<BlackHoleBubbleLogic>());
        prefabs.Add(Logic<WindMillBubbleLogic>());
        prefabs.Add(Logic<BombBubbleLogic>("m_targetMask", (LayerMask)(1 << AttachedLayer)));
        prefabs.Add(Logic<FireBubbleLogic>());
        prefabs.Add(Logic<LavaBubbleLogic>());
        prefabs.Add(Logic<RainbowBubbleLogic>());
        prefabs.Add(Logic<AssimilateBubbleLogic>());

        LavaEffectEntity lava = Prefab<LavaEffectEntity>();
        lava.gameObject.AddComponent<MeshFilter>();
        Set(lava, "lavaTexList", new List<Texture2D> { new Texture2D(70, 70), new Texture2D(70, 70) });
        Set(lava, "_material", new Material(Shader.Find("Sprites/Default")));
        Set(lava, "_meshRender", lava.gameObject.AddComponent<MeshRenderer>());
        Set(lava, "_phsicsBody", lava.gameObject.AddComponent<Rigidbody2D>());
        Set(lava, "_duration", 0.5f);
        prefabs.Add(lava);
        foreach (SkillEffectEntity skill in new SkillEffectEntity[] { Prefab<BurnSkillEffectEntity>(), Prefab<IceSkillEffectEntity>(), Prefab<AssimilateSkillEffectEntity>() })
        {
            Set(skill, "_animator", skill.gameObject.AddComponent<Animator>());
            prefabs.Add(skill);
        }
        prefabs.Add(Prefab<AssimilateVisualEffect>());
        prefabs.Add(Prefab<LightningVisualEffect>());
        prefabs.Add(Prefab<BalloonVisualEffect>());
        AwardBubbleVisualEffect award = Prefab<AwardBubbleVisualEffect>();
        Set(award, "_speed", 8f);
        prefabs.Add(award);
        AwardEffectEntity awardEffect = Prefab<AwardEffectEntity>();
        Set(awardEffect, "_speed", 8f);
        Set(awardEffect, "m_animation", awardEffect.gameObject.AddComponent<Animation>());
        prefabs.Add(awardEffect);

        DragonActorEntity dragon = Prefab<DragonActorEntity>();
        Set(dragon, "skeletonAnimation", Child("Spine", dragon.transform).AddComponent<SkeletonAnimation>());
        Set(dragon, "idleAnimationName", "idle");
        Set(dragon, "flyAnimationName", "fly");
        Set(dragon, "_flySpeed", 4f);
        prefabs.Add(dragon);
        DragonFlyEntity dragonFly = Prefab<DragonFlyEntity>();
        Set(dragonFly, "skeletonAnimation", Child("Spine", dragonFly.transform).AddComponent<SkeletonAnimation>());
        foreach (var name in new[] { "collisionAnimation", "flyAnimation", "idleAnimation" })
            Set(dragonFly, name, name);
        Rigidbody2D flyBody = dragonFly.gameObject.AddComponent<Rigidbody2D>();
        flyBody.isKinematic = true;
        Set(dragonFly, "_rigidBody", flyBody);
        dragonFly.gameObject.AddComponent<CircleCollider2D>().radius = 0.4f;
        prefabs.Add(dragonFly);
        GadagetScoreEntity gadgetScore = Prefab<GadagetScoreEntity>();
        Set(gadgetScore, "textMesh", Child("Text", gadgetScore.transform).AddComponent<TextMeshPro>());
        Set(gadgetScore, "animator", gadgetScore.gameObject.AddComponent<Animator>());
        Set(gadgetScore, "fadeOutDelay", 1f);
        prefabs.Add(gadgetScore);
        PipiHelperEntity helper = Prefab<PipiHelperEntity>();
        Set(helper, "skeletonAnimation", Child("Spine", helper.transform).AddComponent<SkeletonAnimation>());
        Set(helper, "_happyAnimationName", "happy");
        Set(helper, "_idleAnimationName", "idle");
        prefabs.Add(helper);

        prefabs.Add(Prefab<CollectionEntity>());
        GetStarEntity star = Prefab<GetStarEntity>();
        Set(star, "_spriteRender", star.gameObject.AddComponent<SpriteRenderer>());
        prefabs.Add(star);
        prefabs.Add(Prefab<GetStarBubbleVisualEffect>());
    }
}
}
