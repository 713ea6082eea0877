// The GamePlay scene's parts for the special bubbles, as the editor's files would hold them: the
// render and logic prefabs of the special types, their effects, the dragon, the gadgets, the
// services that drive them, the collection target and the stars of the score bar. No game logic.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SolneDex.Bubble;
using SolneDex.Bubble.Play;
using SolneDex.Bubble.Widget;

public static partial class Program
{
    /// <summary>
    /// Builds the special-bubble parts of the GamePlay scene in a fixed order: prefabs first, then
    /// the EmptyGridEntity sprite, per-type tweaks to the bubble data, services on the game mode's
    /// object, the collection target and finally the score bar stars.
    /// </summary>
    static void BuildSpecials()
    {
        GamePlayScene scene = GamePlayScene.Instance;
        // The list is the factory's own, taken by reference, so every Add below changes what the
        // factory holds.
        var prefabs = (List<EntityBase>)Get(scene.prefabFactory, "_prefabs");
        AddSpecialPrefabs(prefabs);
        // The rescued animals leave grid placeholders, drawn with the cell's sprite.
        var grid = (SpriteRenderer)Get(prefabs.Find(p => p is EmptyGridEntity), "spriteRender");
        grid.sprite = Resources.Load<Sprite>("EmptyGrid");

        // The ghost takes no damage until its logic lets it; the black hole takes three touches.
        foreach (BubbleEntityData data in (List<BubbleEntityData>)Get(Object.FindObjectOfType<BubbleEntityManager>(), "_entityDatas"))
        {
            // Every data entry is checked against both types; entries of any other type keep their
            // values.
            if (data.bubbleType == BubbleType.Type.GhostBubble)
                Set(data, "_invincible", true);
            if (data.bubbleType == BubbleType.Type.BlackHoleBubble)
                Set(data, "_defaultHealth", 3);
        }

        // All the services go on the game mode's object, so they share its lifetime and its place
        // in the hierarchy.
        GameObject services = scene.gameMode.gameObject;
        services.AddComponent<DragonLogic>();
        services.AddComponent<ChameleonBubbleManager>();
        services.AddComponent<FrogBubbleManager>();
        BubbleGadgetManager gadgets = services.AddComponent<BubbleGadgetManager>();
        GameObject gadgetPoint = Child("GadgetPoint", scene.objectRoot.transform);
        // transform.position is in world space, so the gadget point sits at (1.6, 4, 0) whatever
        // objectRoot's own transform is.
        gadgetPoint.transform.position = new Vector3(1.6f, 4f, 0f);
        Set(gadgets, "_spawnPoint", gadgetPoint.transform);
        Set(gadgets, "_maxHitCount", 5);
        PipiFriendManager pipi = services.AddComponent<PipiFriendManager>();
        GameObject pipiPoint = Child("PipiPoint", scene.playSceneUI.transform);
        // Likewise the Pipi point is placed at world (-2.2, 1.2, 0) under playSceneUI.
        pipiPoint.transform.position = new Vector3(-2.2f, 1.2f, 0f);
        Set(pipi, "_helperPoint", pipiPoint.transform);

        // The old target is destroyed at once rather than at frame end, so it is gone before the
        // new component takes its place in m_gamePlayTarget.
        Object.DestroyImmediate(scene.gameMode.m_gamePlayTarget);
        CollectionGameTarget target = services.AddComponent<CollectionGameTarget>();
        target.TargetDefaultScale = new Vector3(0.6f, 0.6f, 1f);
        scene.gameMode.m_gamePlayTarget = target;

        UIProgressBar bar = scene.playSceneUI.uiProgressBar;
        // One star is made per entry in starScores; with three scores the loop makes Star0, Star1
        // and Star2 at x = -1, 0 and 1, all at y = 10.2.
        bar.barStars = new StarProgressBarStar[bar.starScores.Length];
        for (int i = 0; i < bar.barStars.Length; i++)
        {
            GameObject star = Child("Star" + i, bar.transform);
            star.transform.position = new Vector3(-1f + i, 10.2f, 0f);
            bar.barStars[i] = star.AddComponent<StarProgressBarStar>();
            // Each star stores its index i, the Toggle added to its object, and that object
            // itself.
            Set(bar.barStars[i], "_index", i);
            Set(bar.barStars[i], "imageToggle", star.AddComponent<Toggle>());
            Set(bar.barStars[i], "_starGameObject", star);
        }
    }

    /// <summary>
    /// Fills the list in a fixed order: one SpriteBubbleRender per listed type, the logic prefabs,
    /// then effects, actors and score items; each prefab is configured before it is added.
    /// </summary>
    static void AddSpecialPrefabs(List<EntityBase> prefabs)
    {
        // The nine types share one render class and differ only in the type each is made for.
        foreach (BubbleType.Type type in new[] { BubbleType.Type.BrickBubble, BubbleType.Type.GhostBubble, BubbleType.Type.BlackHoleBubble,
            BubbleType.Type.WindMillBubble, BubbleType.Type.BombBubble, BubbleType.Type.FireBubble, BubbleType.Type.LavaBubble,
            BubbleType.Type.RainbowBubble, BubbleType.Type.AssimilateBubble })
            prefabs.Add(Render<SpriteBubbleRender>(type));
        prefabs.Add(Logic<LightBubbleLogic>());
        prefabs.Add(Logic<Award3BubbleLogic>());
        prefabs.Add(Logic<BrickBubbleLogic>());
        prefabs.Add(Logic<GhostBubbleLogic>());
        prefabs.Add(Logic<BlackHoleBubbleLogic>());
        prefabs.Add(Logic<WindMillBubbleLogic>());
        // The bomb's target mask has only the AttachedLayer bit set; if AttachedLayer were 8, the
        // mask would be 1 << 8 = 256.
        prefabs.Add(Logic<BombBubbleLogic>("m_targetMask", (LayerMask)(1 << AttachedLayer)));
        prefabs.Add(Logic<FireBubbleLogic>());
        prefabs.Add(Logic<LavaBubbleLogic>());
        prefabs.Add(Logic<RainbowBubbleLogic>());
        prefabs.Add(Logic<AssimilateBubbleLogic>());

        // The lava effect gets a mesh filter and renderer, two blank 70 by 70 textures, a
        // Sprites/Default material, a kinematic body and its timings.
        LavaEffectEntity lava = Prefab<LavaEffectEntity>();
        lava.gameObject.AddComponent<MeshFilter>();
        Set(lava, "lavaTexList", new List<Texture2D> { new Texture2D(70, 70), new Texture2D(70, 70) });
        Set(lava, "_material", new Material(Shader.Find("Sprites/Default")));
        Set(lava, "_meshRender", lava.gameObject.AddComponent<MeshRenderer>());
        Rigidbody2D lavaBody = lava.gameObject.AddComponent<Rigidbody2D>();
        // A kinematic Rigidbody2D is not pulled by gravity or pushed by collisions.
        lavaBody.isKinematic = true;
        Set(lava, "_phsicsBody", lavaBody);
        Set(lava, "_duration", 0.5f);
        Set(lava, "_torque", 20f);
        Set(lava, "_force", 3f);
        Set(lava, "_animStartDelay", 0.1f);
        Set(lava, "_dropDelay", 0.6f);
        prefabs.Add(lava);

        // The three skill effects each get an Animator on their own object through SkillEffect.
        prefabs.Add(SkillEffect<BurnSkillEffectEntity>());
        prefabs.Add(SkillEffect<IceSkillEffectEntity>());
        prefabs.Add(SkillEffect<AssimilateSkillEffectEntity>());
        prefabs.Add(Prefab<AssimilateVisualEffect>());
        prefabs.Add(Prefab<LightningVisualEffect>());
        prefabs.Add(Prefab<BalloonVisualEffect>());

        AwardBubbleVisualEffect award = Prefab<AwardBubbleVisualEffect>();
        Set(award, "_speed", 8f);
        Set(award, "_speedVariant", 1f);
        prefabs.Add(award);

        // The dragon actor gets its Spine child through Actor, then its animation names and fly
        // speed.
        DragonActorEntity dragon = Actor<DragonActorEntity>();
        Set(dragon, "idleAnimationName", "idle");
        Set(dragon, "flyAnimationName", "fly");
        Set(dragon, "_flySpeed", 4f);
        prefabs.Add(dragon);

        DragonFlyEntity dragonFly = Prefab<DragonFlyEntity>();
        // The fly entity makes its Spine child directly with Spine rather than through Actor, then
        // takes a kinematic body and a circle collider of radius 0.4.
        Set(dragonFly, "skeletonAnimation", Spine(dragonFly.transform));
        Set(dragonFly, "collisionAnimation", "hit");
        Set(dragonFly, "flyAnimation", "fly");
        Set(dragonFly, "idleAnimation", "idle");
        Set(dragonFly, "flySpeed", 5f);
        Rigidbody2D flyBody = dragonFly.gameObject.AddComponent<Rigidbody2D>();
        flyBody.isKinematic = true;
        Set(dragonFly, "_rigidBody", flyBody);
        dragonFly.gameObject.AddComponent<CircleCollider2D>().radius = 0.4f;
        prefabs.Add(dragonFly);

        GadagetScoreEntity gadgetScore = Prefab<GadagetScoreEntity>();
        // The score text lives on a child named Text, while the Animator sits on the entity's own
        // object.
        Set(gadgetScore, "textMesh", Child("Text", gadgetScore.transform).AddComponent<TextMeshPro>());
        Set(gadgetScore, "animator", gadgetScore.gameObject.AddComponent<Animator>());
        Set(gadgetScore, "targetAlpha", 0f);
        Set(gadgetScore, "fadeOutDelay", 1f);
        prefabs.Add(gadgetScore);

        PipiHelperEntity helper = Actor<PipiHelperEntity>();
        Set(helper, "_helperName", PipiFriendType.Allen);
        Set(helper, "_happyAnimationName", "happy");
        Set(helper, "_idleAnimationName", "idle");
        prefabs.Add(helper);

        CollectionEntity diamond = Prefab<CollectionEntity>();
        // The diamond's SpriteRenderer is added but not stored in any field of the entity.
        diamond.gameObject.AddComponent<SpriteRenderer>();
        prefabs.Add(diamond);

        GetStarEntity star = Prefab<GetStarEntity>();
        Set(star, "_spriteRender", star.gameObject.AddComponent<SpriteRenderer>());
        prefabs.Add(star);
        GetStarBubbleVisualEffect getStar = Prefab<GetStarBubbleVisualEffect>();
        Set(getStar, "Speed", 4f);
        prefabs.Add(getStar);
    }

    /// <summary>
    /// Makes a prefab of T and stores, as its _animator, an Animator added to that prefab's own
    /// object.
    /// </summary>
    static T SkillEffect<T>() where T : SkillEffectEntity
    {
        T effect = Prefab<T>();
        Set(effect, "_animator", effect.gameObject.AddComponent<Animator>());
        return effect;
    }

    /// <summary>
    /// Makes a prefab of T and stores a new Spine child under it as its skeletonAnimation.
    /// </summary>
    static T Actor<T>() where T : ActorEntity
    {
        T actor = Prefab<T>();
        Set(actor, "skeletonAnimation", Spine(actor.transform));
        return actor;
    }

    /// <summary>
    /// Each call makes a fresh child named Spine under parent, adds a MeshRenderer to it and
    /// returns the SkeletonAnimation added after it.
    /// </summary>
    static SkeletonAnimation Spine(Transform parent)
    {
        GameObject spine = Child("Spine", parent);
        spine.AddComponent<MeshRenderer>();
        return spine.AddComponent<SkeletonAnimation>();
    }
}
