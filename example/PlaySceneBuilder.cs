// The GamePlay scene as the editor's scene file would hold it: the scene root with its parts and
// services, the shooter, the buckets, the walls, the play UI, and the prefabs its factory spawns.
// No game logic here: objects, components and serialized fields only.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SolneDex;
using SolneDex.Bubble;
using SolneDex.Bubble.Play;

public static partial class Program
{
    /// <summary>
    /// Layer 5 is Unity's built-in UI layer. The masks below are built as 1 &lt;&lt; layer, for
    /// example 1 &lt;&lt; 8 = 256 for the attached layer.
    /// </summary>
    const int AttachedLayer = 8, HangedLayer = 10, WallLayer = 11, UILayer = 5;
    /// <summary>
    /// Rect(x, y, width, height): the play area runs from x = -2.8 to 2.8 and from y = 2.4 to 9.8.
    /// </summary>
    static readonly Rect PlayArea = new Rect(-2.8f, 2.4f, 5.6f, 7.4f);

    static void BuildGamePlay()
    {
        Camera camera = MainCamera();
        // The camera sits at height 5, 10 units back along z.
        camera.transform.position = new Vector3(0, 5, -10);

        GameObject root = new GameObject("GamePlayScene");
        // The root stays off until every part is wired, and is turned on only after BuildPlayFlow.
        root.SetActive(false);
        GamePlayScene scene = root.AddComponent<GamePlayScene>();
        scene.mainCamera = camera;
        scene.sceneSettings = root.AddComponent<PlaySceneSettings>();
        var colorMap = new List<BubbleColorMap>();
        Color[] colors = { new Color(1, 0, 0, 1), new Color(0, 0, 1, 1), new Color(1, 0.92f, 0.016f, 1), new Color(0, 1, 0, 1), new Color(0.6f, 0.2f, 0.8f, 1) };
        for (int i = 0; i < colors.Length; i++)
            colorMap.Add(new BubbleColorMap { bubbleColor = BubbleColor.Color.Start + i, realColor = colors[i] });
        Set(scene.sceneSettings, "bubbleColorMap", colorMap);
        // The background list is left empty.
        Set(scene.sceneSettings, "BackgroundList", new List<PlaySceneSettings.BackgroundDefinition>());

        // The factory is built here because BuildPlayFlow later reads its _prefabs back.
        scene.prefabFactory = BuildFactory(root.transform);
        // The entity manager gets one data asset for each bubble type, from EntityDatas.
        Set(Child("BubbleEntityManager", root.transform).AddComponent<BubbleEntityManager>(), "_entityDatas", EntityDatas());

        // The level: the bubbles object (its body carries the grid bubbles' colliders) with the walls.
        scene.objectRoot = Child("ObjectRoot", root.transform);
        LevelTransform level = Child("LevelTransform", scene.objectRoot.transform).AddComponent<LevelTransform>();
        GameObject bubbles = Child("BubblesObject", level.transform);
        // The body is kinematic, so forces and gravity do not move it; its position is set by
        // code.
        bubbles.AddComponent<Rigidbody2D>().isKinematic = true;
        level.bubblesObjectTr = bubbles.transform;
        level.effectRoot = Child("EffectRoot", level.transform);
        level.particleRoot = Child("ParticleRoot", level.transform);
        level.hangRoot = Child("HangRoot", level.transform);
        scene.levelTransform = level;
        // The walls are made under the bubbles object, so they move with it.
        scene.envCollider = BuildWalls(bubbles.transform);

        GameObject parts = Child("Parts", root.transform);
        scene.gameLevel = parts.AddComponent<GameLevel>();
        // The game level keeps the play area declared at the top of this class.
        scene.gameLevel.m_playArea = PlayArea;
        scene.levelScroll = parts.AddComponent<LevelScroll>();
        scene.bubbleMananger = parts.AddComponent<BubbleManager>();
        GameObject disabled = Child("DisabledBubbles", scene.objectRoot.transform);
        disabled.SetActive(false);
        // This holder is under the object root and turned off, so anything placed in it stays
        // inactive.
        scene.bubbleMananger.m_disableBubbleHolderTr = disabled.transform;
        scene.bubbleFinder = parts.AddComponent<BubbleFinder>();
        scene.levelModifyManager = parts.AddComponent<LevelModifyManager>();
        scene.bubbleTimerManager = parts.AddComponent<BubbleTimerManager>();
        scene.randomBubbleManager = parts.AddComponent<RandomBubbleManager>();
        scene.bubbleAmmoManager = parts.AddComponent<BubbleAmmoManager>();
        GameObject services = Child("Services", root.transform);
        scene.gameMode = services.AddComponent<GameMode>();
        // The game mode's target is a component on the same Services object.
        scene.gameMode.m_gamePlayTarget = services.AddComponent<GamePlayTarget>();
        scene.bubbleTracker = services.AddComponent<BubbleTracker>();
        scene.scoreManager = services.AddComponent<ScoreManager>();
        scene.comboTracker = services.AddComponent<ComboTracker>();

        // The UI, the buckets and the shooter come before BuildPlayFlow, which needs gameMode and
        // prefabFactory already set.
        scene.playSceneUI = BuildPlayUI(root.transform);
        scene.bubbleCollector = BuildBuckets(root.transform);
        scene.bubbleShooter = BuildShooter(root.transform);
        BuildPlayFlow(scene);
        root.SetActive(true);
    }

    static BubbleEntityFactory BuildFactory(Transform parent)
    {
        GameObject factory = Child("BubbleEntityFactory", parent);
        // The factory stays off until its prefab list is stored and is turned on at the end.
        factory.SetActive(false);
        var prefabs = new List<EntityBase>();

        AlphaPlane plane = Prefab<AlphaPlane>();
        Set(plane, "_meshRender", plane.gameObject.AddComponent<MeshRenderer>());
        Set(plane, "_meshFilter", plane.gameObject.AddComponent<MeshFilter>());
        Set(plane, "_material", new Material(Shader.Find("Sprites/Default")));
        prefabs.Add(plane);

        BalloonEntity balloon = Prefab<BalloonEntity>();
        Set(balloon, "_spriteRender", balloon.gameObject.AddComponent<SpriteRenderer>());
        Set(balloon, "_rigidBody2d", balloon.gameObject.AddComponent<Rigidbody2D>());
        // A force of (0, 20), pushing straight up along y.
        Set(balloon, "_constantForce", new Vector2(0, 20));
        prefabs.Add(balloon);

        // This prefab is built by hand under s_prefabs so that its body and collider are added
        // before the EmptyGridEntity component.
        GameObject grid = Child("EmptyGridEntity", s_prefabs);
        grid.AddComponent<Rigidbody2D>();
        grid.AddComponent<CircleCollider2D>();
        EmptyGridEntity empty = grid.AddComponent<EmptyGridEntity>();
        Set(empty, "spriteRender", grid.AddComponent<SpriteRenderer>());
        prefabs.Add(empty);
        prefabs.Add(Prefab<SfxSoundEntity>());

        // The bubbles of the levels, a logic and a render for each type that has its render class.
        // The light and award bubbles get their logic with their visual effects' prefabs.
        prefabs.Add(Logic<RegularBubbleLogic>());
        prefabs.Add(Render<RegularBubbleRender>());
        prefabs.Add(Logic<ChameleonBubbleLogic>());
        prefabs.Add(Render<ChameleonBubbleRender>());
        // The small explosive's target mask is 1 << 8 = 256, the attached layer only.
        prefabs.Add(Logic<ExplosiveSmallBubbleLogic>("m_targetMask", (LayerMask)(1 << AttachedLayer)));
        prefabs.Add(Render<ExplosiveSmallBubbleRender>());
        prefabs.Add(Render<LightBubbleRender>());
        prefabs.Add(Render<Award3BubbleRender>());
        prefabs.Add(Logic<FrogBubbleLogic>());
        prefabs.Add(Render<FrogBubbleRender>());
        prefabs.Add(Logic<Grid1AnimBubbleLogic>());
        // The same render class is used three times, once per grid type, and each instance is told
        // its own type.
        prefabs.Add(Render<MultiGridAnimBubbleRender>(BubbleType.Type.Grid1AnimBubble));
        prefabs.Add(Logic<Grid3AnimBubbleLogic>());
        prefabs.Add(Render<MultiGridAnimBubbleRender>(BubbleType.Type.Grid3AnimBubble));
        prefabs.Add(Logic<Grid6AnimBubbleLogic>());
        prefabs.Add(Render<MultiGridAnimBubbleRender>(BubbleType.Type.Grid6AnimBubble));
        prefabs.Add(Logic<DragonShieldBubbleLogic>());
        prefabs.Add(Render<DragonShieldBubbleRender>(BubbleType.Type.DragonShieldBubble));

        RegularBubbleShootable shot = Prefab<RegularBubbleShootable>();
        // (1 << 8) | (1 << 11) = 256 + 2048 = 2304, so a shot tests the attached bubbles and the
        // walls.
        Set(shot, "_mask", (LayerMask)((1 << AttachedLayer) | (1 << WallLayer)));
        prefabs.Add(shot);
        FireBubbleShootable fire = Prefab<FireBubbleShootable>();
        Set(fire, "_mask", (LayerMask)((1 << AttachedLayer) | (1 << WallLayer)));
        prefabs.Add(fire);

        foreach (EntityType.Type type in new[] { EntityType.Type.Particle_Bubble_Burst, EntityType.Type.Particle_Bubble_Ring,
            EntityType.Type.Particle_Cloud_Explode, EntityType.Type.Particle_Ice_Break, EntityType.Type.Particle_Cherry_Explode,
            EntityType.Type.Particle_Lightening_Explode, EntityType.Type.Particle_Thunder })
        {
            // Each particle object is named after its type, for example "Particle_Thunder".
            GameObject particle = Child(type.ToString(), s_prefabs);
            particle.AddComponent<ParticleSystem>();
            particle.AddComponent<ParticleEntity>().type = type;
            // GetComponent returns the ParticleEntity added two lines up.
            prefabs.Add(particle.GetComponent<ParticleEntity>());
        }

        PointForceEntity force = Prefab<PointForceEntity>();
        Set(force, "_maskAttached", (LayerMask)(1 << AttachedLayer));
        // The force uses two masks: attached bubbles (256) and hanged bubbles (1 << 10 = 1024).
        Set(force, "_maskHanged", (LayerMask)(1 << HangedLayer));
        prefabs.Add(force);

        BucketScoreEntity score = Prefab<BucketScoreEntity>();
        Set(score, "textMesh", Child("Text", score.transform).AddComponent<TextMeshPro>());
        Set(score, "scaleAnimation", score.gameObject.AddComponent<Animation>());
        // The score text fades out over 0.3, moves in over 0.2, and is offset by 0.5 on y.
        Set(score, "fadeOutDuration", 0.3f);
        Set(score, "moveInDuration", 0.2f);
        Set(score, "yDelta", 0.5f);
        prefabs.Add(score);

        // The list is stored before the object is turned on, so the factory wakes with its prefabs
        // already in place.
        Set(factory.AddComponent<BubbleEntityFactory>(), "_prefabs", prefabs);
        factory.SetActive(true);
        return factory.GetComponent<BubbleEntityFactory>();
    }

    static T Logic<T>(string field = null, object value = null) where T : BubbleLogicEntity
    {
        T logic = Prefab<T>();
        // Every logic prefab gets its own BubbleKillable.
        Set(logic, "_killable", logic.gameObject.AddComponent<BubbleKillable>());
        // With no field name the value is ignored; otherwise one extra field is set by its name.
        if (field != null)
            Set(logic, field, value);
        return logic;
    }

    // A render: the sprite under a root scaled to the bubble, the main collider on its own object
    // (on the layer of the bubble's state), the covers, and the anchor spring.
    static T Render<T>(BubbleType.Type type = BubbleType.Type.None) where T : TroubledBaseBubbleRender
    {
        T render = Prefab<T>();
        GameObject go = render.gameObject;
        GameObject rootObject = Child("Root", go.transform);
        Set(render, "_bubbleSprite", Child("Sprite", rootObject.transform).AddComponent<SpriteRenderer>());
        GameObject collider = Child("Collider", go.transform);
        Set(render, "_mainCollider", collider.AddComponent<CircleCollider2D>());
        collider.AddComponent<BubbleColliderProxy>();
        Set(render, "_mainColliderGO", collider);
        Set(render, "rootObject", rootObject);
        // The cached transform is the render's own object, not Root.
        Set(render, "_cachedTransform", go.transform);
        GameObject cloud = Child("Cloud", rootObject.transform);
        // Both covers start hidden under Root.
        cloud.SetActive(false);
        Set(render, "_cloudCover", cloud);
        GameObject ice = Child("Ice", rootObject.transform);
        ice.SetActive(false);
        Set(render, "_iceCover", ice);
        BubbleAnchor anchor = go.AddComponent<BubbleAnchor>();
        // The anchor is set to 4 Hz, a damping ratio of 0.5 and a maximum force of 100.
        anchor.frequencyHz = 4f;
        anchor.dampingRatio = 0.5f;
        anchor.maxForce = 100f;
        Set(render, "_bubbleAnchor", anchor);
        // The renders of several types are told theirs.
        if (type != BubbleType.Type.None)
        {
            Set(render, "_bubbleType", type);
            // The object is renamed to the type plus "Render", for example
            // "Grid3AnimBubbleRender", so the three grid render prefabs have different names.
            go.name = type + "Render";
        }
        // Type checks add the extra parts that only some render classes hold.
        if (render is MultiGridAnimBubbleRender)
        {
            Set(render, "_gridBubble", Child("GridBubble", rootObject.transform));
            Set(render, "_savedAnim", go.AddComponent<Animation>());
        }
        if (render is DragonShieldBubbleRender)
        {
            GameObject colorful = Child("Colorful", rootObject.transform);
            colorful.SetActive(false);
            Set(render, "_colorfulEffect", colorful);
        }
        return render;
    }

    // The settings asset of each bubble type: the specials shot from the turret, the health, the
    // cells of the animals, the brick that takes no damage.
    static List<BubbleEntityData> EntityDatas()
    {
        var datas = new List<BubbleEntityData>();
        // Enum.GetValues yields every member of BubbleType.Type, so there is one asset per value,
        // None included.
        foreach (BubbleType.Type type in Enum.GetValues(typeof(BubbleType.Type)))
        {
            BubbleEntityData data = ScriptableObject.CreateInstance<BubbleEntityData>();
            Set(data, "_bubbleType", type);
            // Every type gets a health of 1 and is marked shootable.
            Set(data, "_defaultHealth", 1);
            Set(data, "_shootable", true);
            bool special = type == BubbleType.Type.FireBubble || type == BubbleType.Type.LavaBubble
                || type == BubbleType.Type.RainbowBubble || type == BubbleType.Type.BombBubble;
            Set(data, "_isSpecialAmmo", special);
            // The brick and the dragon shield bubbles take no damage.
            Set(data, "_invincible", type == BubbleType.Type.BrickBubble || type == BubbleType.Type.DragonShieldBubble);
            // Grid3AnimBubble gives 3, Grid6AnimBubble gives 7, and every other type,
            // Grid1AnimBubble included, gives 1.
            int cells = type == BubbleType.Type.Grid3AnimBubble ? 3 : type == BubbleType.Type.Grid6AnimBubble ? 7 : 1;
            Set(data, "bodyPointIndex", cells);
            datas.Add(data);
        }
        return datas;
    }

    // The side walls, the roof and the triggers, on a body whose physics the game turns on.
    static EnvColliderManager BuildWalls(Transform bubbles)
    {
        GameObject go = Child("EnvCollider", bubbles);
        // The wall object stays off while its colliders and the manager are added.
        go.SetActive(false);
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        EnvColliderManager env = go.AddComponent<EnvColliderManager>();
        // The two side walls bounce and the roof does not.
        env.leftWall = Wall("LeftWall", go.transform, true);
        env.rightWall = Wall("RightWall", go.transform, true);
        env.topWall = Wall("Roof", go.transform, false);
        // The five triggers are edge colliders with isTrigger set and no points given here.
        env.leftTrigger = Trigger("LeftTrigger", go.transform);
        env.rightTrigger = Trigger("RightTrigger", go.transform);
        env.topTrigger = Trigger("TopTrigger", go.transform);
        env.bottomTrigger = Trigger("BottomTrigger", go.transform);
        env.levelBottomTrigger = Trigger("LevelBottomTrigger", go.transform);
        go.SetActive(true);
        return env;
    }

    static WallEntity Wall(string name, Transform parent, bool bounce)
    {
        GameObject go = Child(name, parent);
        // The "Wall" tag must be defined in the project, because Unity throws when an undefined
        // tag is assigned.
        go.tag = "Wall";
        // Layer 11 is the wall bit in the shot masks above (2048).
        go.layer = WallLayer;
        WallEntity wall = go.AddComponent<WallEntity>();
        wall.m_canBounce = bounce;
        wall.m_edgeCollider2D = go.AddComponent<EdgeCollider2D>();
        // The proxy on the collider's object points back at its WallEntity.
        go.AddComponent<WallColliderProxy>().wallEntity = wall;
        return wall;
    }

    static EdgeCollider2D Trigger(string name, Transform parent)
    {
        EdgeCollider2D edge = Child(name, parent).AddComponent<EdgeCollider2D>();
        edge.isTrigger = true;
        return edge;
    }

    static PlaySceneUI BuildPlayUI(Transform parent)
    {
        GameObject go = Child("PlaySceneUI", parent);
        PlaySceneUI ui = go.AddComponent<PlaySceneUI>();
        // The frame runs from x = -2.8125 to 2.8125 and from y = 0 to 10; 5.625 / 10 = 0.5625, a
        // 9:16 shape.
        ui.gameFrame = new Rect(-2.8125f, 0f, 5.625f, 10f);
        ui.uiTarget = Child("UITarget", go.transform).AddComponent<UITarget>();
        // The UI target is at y = 9.6 in world space, near the top of the frame.
        ui.uiTarget.transform.position = new Vector3(0, 9.6f, 0);
        ui.topBar = Child("TopBar", go.transform).AddComponent<TopBar>();
        ui.topBar.target = Child("Target", ui.topBar.transform).AddComponent<UITarget>();
        // The top bar's own target is at (-2, 9.8) in world space.
        ui.topBar.target.transform.position = new Vector3(-2f, 9.8f, 0);
        ui.uiProgressBar = Child("ProgressBar", go.transform).AddComponent<UIProgressBar>();
        // Three score values in rising order: 100, 200 and 300.
        ui.uiProgressBar.starScores = new[] { 100, 200, 300 };
        GameObject score = Child("Score", go.transform);
        // The score object stays off while its text and animation are set.
        score.SetActive(false);
        ui.uiScore = score.AddComponent<UIScore>();
        Set(ui.uiScore, "scoreText", Child("Text", score.transform).AddComponent<TextMeshProUGUI>());
        Set(ui.uiScore, "_animation", score.AddComponent<Animation>());
        score.SetActive(true);
        return ui;
    }

    // Four buckets at the bottom, the score indicator over them, and the escape trigger under them.
    static BubbleCollectorManagerBase BuildBuckets(Transform parent)
    {
        GameObject go = Child("Buckets", parent);
        go.SetActive(false);
        BubbleCollectorManager buckets = go.AddComponent<BubbleCollectorManager>();
        // The score indicator's maximum timeout is 3.
        buckets.scoreIndicatorMaxTimeout = 3;
        GameObject indicator = Child("ScoreIndicator", go.transform);
        // The indicator starts hidden, and every bucket's score text is placed under it.
        indicator.SetActive(false);
        Set(buckets, "ScoreIndicator", indicator);
        // The scores follow the bucket order: Bucket0 is 10, Bucket1 and Bucket2 are 20, Bucket3
        // is 10.
        int[] scores = { 10, 20, 20, 10 };
        for (int i = 0; i < scores.Length; i++)
        {
            GameObject bucket = Child("Bucket" + i, go.transform);
            BoxCollider2D box = bucket.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            // Each bucket is a trigger box 1.4 wide and 0.8 high.
            box.size = new Vector2(1.4f, 0.8f);
            BubbleCollector collector = bucket.AddComponent<BubbleCollector>();
            collector.baseScore = scores[i];
            // Each collector gets its own text under the shared indicator, so the indicator holds
            // four texts in bucket order.
            collector.IndicatorScore = Child("Score", indicator.transform).AddComponent<TextMeshPro>();
            collector.scoreSpawnPoint = Child("ScoreSpawn", bucket.transform);
        }
        // The escape trigger is a child of the given parent, not of the buckets, and is placed at
        // world y = -1.5.
        GameObject escape = Child("EscapeTrigger", parent);
        escape.transform.position = new Vector3(0, -1.5f, 0);
        BoxCollider2D escapeBox = escape.AddComponent<BoxCollider2D>();
        escapeBox.isTrigger = true;
        // As wide as the screen and more: with no physics solver here the side walls don't hold a falling bubble.
        escapeBox.size = new Vector2(20f, 1f);
        escape.AddComponent<CollectEscapeBubble>();
        go.SetActive(true);
        return buckets;
    }

    // The shooter: the turret (its rotater, its spine with the shoot animation, its bounds for the
    // swap tap), the two slots dropping into each other, the aiming guide and the shots-left label.
    static BubbleShooterManager BuildShooter(Transform parent)
    {
        GameObject go = Child("BubbleShooter", parent);
        go.SetActive(false);
        BubbleShooterManager shooter = go.AddComponent<BubbleShooterManager>();
        // The aim angle is clamped to 80, and switching ammo takes 0.2.
        Set(shooter, "angleClamp", 80f);
        Set(shooter, "_ammoSwitchDuration", 0.2f);

        GameObject turretGo = Child("Turret", go.transform);
        // The turret and its bounds use the UI layer, 5.
        turretGo.layer = UILayer;
        BubbleTurret turret = turretGo.AddComponent<BubbleTurret>();
        Set(turret, "_rotater", Child("Rotater", turretGo.transform));
        Set(turret, "_turretSpine", Spine(turretGo.transform));
        Set(turret, "_shootAnim", "shoot");
        // The turret has a shot speed of 14 and plays its "shoot" animation.
        Set(turret, "_shootSpeed", 14f);
        GameObject bounds = Child("Bounds", turretGo.transform);
        bounds.layer = UILayer;
        BoxCollider2D boundsBox = bounds.AddComponent<BoxCollider2D>();
        // The tap bounds are 0.8 square.
        boundsBox.size = new Vector2(0.8f, 0.8f);
        Set(turret, "_boundsCollider", boundsBox);
        Set(shooter, "_bubbleTurret", turret);

        TurretBubbleSlot first = Child("SlotFirst", go.transform).AddComponent<TurretBubbleSlot>();
        first.transform.localPosition = new Vector3(0f, 0.2f, 0f);
        TurretBubbleSlot second = Child("SlotSecond", go.transform).AddComponent<TurretBubbleSlot>();
        // The second slot sits lower and to the left of the first: (-1.1, -0.3) against (0, 0.2).
        second.transform.localPosition = new Vector3(-1.1f, -0.3f, 0f);
        Set(first, "_order", BubbleSlotName.First);
        Set(second, "_order", BubbleSlotName.Second);
        Set(first, "_targetBubbleSlot", second);
        // Each slot targets the other, so the two form a pair in both directions.
        Set(second, "_targetBubbleSlot", first);

        GameObject guide = Child("ShooterIndicator", go.transform);
        var dots = new List<SpriteRenderer>();
        // The aiming guide is made of 12 dot sprites, Dot0 to Dot11, in that order.
        for (int i = 0; i < 12; i++)
            dots.Add(Child("Dot" + i, guide.transform).AddComponent<SpriteRenderer>());
        ShooterIndicator indicator = guide.AddComponent<ShooterIndicator>();
        Set(indicator, "_dots", dots);
        Set(shooter, "shooterIndicator", indicator);

        GameObject count = Child("QueueCount", go.transform);
        // The count stays off while its text is wired.
        count.SetActive(false);
        UIBubbleQueueCount queue = count.AddComponent<UIBubbleQueueCount>();
        Set(queue, "_countText", Child("Text", count.transform).AddComponent<Text>());
        Set(shooter, "_uiQueueCount", queue);
        go.SetActive(true);
        return shooter;
    }
}
