// The Level scene as the editor's files would hold it: the LevelScene root with its camera, event system and
// background; the map's game object; the world map (scroller, container, two episode maps); the canvas with the
// page view (stage and level page templates), the status bar (top bar, menu button, dim), the side table (rate,
// Facebook and challenge tabs) and the dialog root with the dialog templates. Templates sit under an inactive
// holder in the scene, so they can point at the scene's objects. No game logic.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SolneDex.Bubble;
using SolneDex.Bubble.Dialog;
using SolneDex.Bubble.Widget;

public static partial class Program
{
    static void BuildLevel()
    {
        // The root is turned off right after it is made, so no component added anywhere under it
        // gets Awake or OnEnable until the last line of this method turns it on, by which time
        // every reference below has been wired.
        GameObject root = new GameObject("LevelScene");
        root.SetActive(false);
        LevelScene scene = root.AddComponent<LevelScene>();
        Camera camera = MainCamera();
        // Passing true keeps the camera's world position and rotation as MainCamera left them;
        // only its parent changes.
        camera.transform.SetParent(root.transform, true);
        // Fields written through Set are named by strings, so the compiler does not catch a
        // renamed field in any of these calls.
        Set(scene, "_mainCamera", camera);
        scene.EventSystem = Child("EventSystem", root.transform);
        scene.EventSystem.AddComponent<EventSystem>();
        Set(scene, "backgroundSprite", Child("Background", root.transform).AddComponent<SpriteRenderer>());

        GameObject gameObj = Child("LevelGame", root.transform);
        LevelGame game = gameObj.AddComponent<LevelGame>();
        // The lucky roll manager and the background loader sit on the same object as LevelGame,
        // and the game holds both as fields.
        game.luckyRollManager = gameObj.AddComponent<LuckyRollManager>();
        game.levelBgLoader = gameObj.AddComponent<LevelBgLoader>();
        scene.levelGame = game;
        Transform templates = Child("Templates", root.transform).transform;
        // The holder is off, so every template built under it stays asleep and is only there to be
        // copied; being scene objects, the templates can hold the game and other scene objects as
        // references.
        templates.gameObject.SetActive(false);

        // The world map: the scroller's frame is the camera's view (6.4 wide, 16:9), two episode maps of 6.4 by 19.5.
        PipiMap map = Child("Map", root.transform).AddComponent<PipiMap>();
        // The map's size in its own units: 640 wide and 3900 high, the height of the two episode
        // maps of 1950 stacked.
        map.mapWidth = 640;
        map.mapHeight = 3900;
        map.restrictedLength = 2f;
        MapScroller scroller = Child("MapScroller", map.transform).AddComponent<MapScroller>();
        scroller.boxCollider2D = scroller.gameObject.AddComponent<BoxCollider2D>();
        // 6.4 × 16 / 9 ≈ 11.38, the height of a 16:9 portrait frame that is 6.4 wide.
        scroller.boxCollider2D.size = new Vector2(6.4f, 11.38f);
        scroller.container = Child("Container", map.transform).AddComponent<LevelMapContainer>();
        // The container starts 5.69 below the map's origin, half of the 11.38 frame height.
        scroller.container.transform.localPosition = new Vector3(0, -5.69f, 0);
        for (int i = 1; i <= 2; i++)
        {
            GameObject episode = Child("EpisodeMap" + i, scroller.container.transform);
            // The "Map" tag must be defined in the project's tag list, because Unity throws when
            // an undefined tag is assigned.
            episode.tag = "Map";
            // Each episode sits 19 above the one before it: i = 1 gives y = 9.5 and i = 2 gives y
            // = 28.5, in the container's space.
            episode.transform.localPosition = new Vector3(0, 9.5f + 19f * (i - 1), 0);
            PipiLevelMap levelMap = episode.AddComponent<PipiLevelMap>();
            levelMap.episodeMapWidth = 640;
            levelMap.episodeMapHeight = 1950;
            // mapIndex counts from 1, the same i that numbers the object names.
            levelMap.mapIndex = i;
            levelMap.mapBackground = Child("Background", episode.transform).AddComponent<MapBackground>();
            levelMap.mapBackground.gameObject.AddComponent<SpriteRenderer>();
            Child("Effect", episode.transform).AddComponent<ParticleMap>();
        }
        // The map and the game both point at this one scroller.
        map.mMapScroller = scroller;
        game.pipiMap = map;
        game.mapScroller = scroller;

        Transform canvas = UI("Canvas", root.transform).transform;
        canvas.gameObject.AddComponent<Canvas>();
        // The page view is built after the game exists, because the level page template stores the
        // game.
        Set(scene, "_PageView", BuildPageView(canvas, templates, game));
        Set(scene, "_storeLineCanvas", UI("StoryLine", canvas).AddComponent<CanvasGroup>());
        StatusBarManager statusBar = BuildStatusBar(canvas);
        Set(scene, "_statusbarMsg", statusBar);
        // The game is given the StatusBar component, while the scene keeps its StatusBarManager.
        game.statusBar = statusBar.statusBar;
        BuildTableView(canvas);
        DialogManager dialogs = BuildDialogs(canvas, templates, game);
        Set(scene, "_dialogMsg", dialogs);
        // The scene and the game share one dialog manager.
        game.dialogManager = dialogs;
        // Turning the root on wakes every object under it that is on itself; the templates holder
        // and anything turned off below it stay asleep.
        root.SetActive(true);
    }

    static UIPageView BuildPageView(Transform canvas, Transform templates, LevelGame game)
    {
        GameObject viewObj = UI("PageView", canvas);
        RectTransform viewport = (RectTransform)UI("Viewport", viewObj.transform).transform;
        // The content is twice the viewport's width (1440 = 2 × 720) at the same height, so two
        // 720 by 1280 pages fit side by side.
        viewport.sizeDelta = new Vector2(720, 1280);
        RectTransform content = (RectTransform)UI("Content", viewport).transform;
        content.sizeDelta = new Vector2(1440, 1280);
        UINavigationBar navigation = UI("NavigationBar", viewObj.transform).AddComponent<UINavigationBar>();
        // The dot template lies under the inactive holder, so the navigation bar copies its dots
        // from an object that never runs itself.
        navigation.dotTemplate = UI<Image>("Dot", templates);

        MainLevelPageViewCell stageCell = UI("StagePage", templates).AddComponent<MainLevelPageViewCell>();
        stageCell.gameObject.AddComponent<CanvasGroup>();
        stageCell.stageText = UI<Text>("Stage", stageCell.transform);
        stageCell.lockIcon = UI<Image>("Lock", stageCell.transform).gameObject;
        // The Enter button gets no listener here.
        Btn("Enter", stageCell.transform);

        SubLevelPageViewCell levelCell = UI("LevelPage", templates).AddComponent<SubLevelPageViewCell>();
        levelCell.gameObject.AddComponent<CanvasGroup>();
        levelCell.levelGame = game;
        // Add is called on levelButtons and levelTexts, so both lists must already exist on a new
        // SubLevelPageViewCell. They fill in the same order, so Level2's Number text is at index 2
        // of levelTexts, matching Level2 in levelButtons.
        for (int i = 0; i < 3; i++)
        {
            Button level = Btn("Level" + i, levelCell.transform);
            levelCell.levelButtons.Add(level);
            levelCell.levelTexts.Add(UI<Text>("Number", level.transform));
        }

        // The view object is turned off before UIPageView is added, so the page view wakes only
        // after its viewport, content, navigation bar and main data source have been set.
        viewObj.SetActive(false);
        UIPageView view = viewObj.AddComponent<UIPageView>();
        Set(view, "_Viewport", viewport);
        Set(view, "_Content", content);
        Set(view, "NavigationBar", navigation);
        MainLevelDataSource stages = viewObj.AddComponent<MainLevelDataSource>();
        stages.cellPrefab = stageCell;
        // Both data sources get a cell template, but only the stage source is given to the view as
        // its main source.
        viewObj.AddComponent<SubLevelDataSource>().cellPrefab = levelCell;
        Set(view, "_mainDataSource", stages);
        viewObj.SetActive(true);
        return view;
    }

    static StatusBarManager BuildStatusBar(Transform canvas)
    {
        GameObject barObj = UI("StatusBar", canvas);
        // The bar stays off while it is wired and is turned on again at the end.
        barObj.SetActive(false);
        StatusBarManager manager = barObj.AddComponent<StatusBarManager>();
        StatusBar bar = barObj.AddComponent<StatusBar>();
        manager.statusBar = bar;
        // The manager and the bar point at each other.
        bar.manager = manager;

        GameObject top = UI("TopBar", barObj.transform);
        TopbarAnim topAnim = top.AddComponent<TopbarAnim>();
        topAnim.animationTopbar = top.AddComponent<Animation>();
        // barAnims is added to, not assigned, so it must already exist on a new StatusBar.
        bar.barAnims.Add(topAnim);

        GameObject menuObj = UI("MenuButton", top.transform);
        MenuButton menu = menuObj.AddComponent<MenuButton>();
        menu.popCircle = UI("PopCircle", menuObj.transform);
        // The pop circle is hidden at start, and the buttons built under it later are hidden with
        // it.
        menu.popCircle.SetActive(false);
        // The dim is a child of the bar and is created after TopBar, so as a later sibling it is
        // drawn over the top bar.
        menu.dimView = UI("Dim", barObj.transform).AddComponent<DimLayer>();
        menu.dimView.canvasGroup = menu.dimView.gameObject.AddComponent<CanvasGroup>();
        menu.menuBtnAnim = menuObj.AddComponent<MenuButtonAnim>();
        menu.menuBtnAnim.icon = UI<Image>("Icon", menuObj.transform).transform;
        menu.menuBtnAnim.popCircle = menu.popCircle.transform;
        // AddListener binds each button to the method of this one MenuButton instance.
        Btn("Menu", menuObj.transform).onClick.AddListener(menu.OnMenuSettingClick);
        Btn("Facebook", menu.popCircle.transform).onClick.AddListener(menu.OnFacebookClicked);
        Btn("LeaderBoards", menu.popCircle.transform).onClick.AddListener(menu.OnLeadBoardsClicked);
        // Back sits on the top bar, outside the pop circle, so it stays visible while the circle
        // is hidden.
        Btn("Back", top.transform).onClick.AddListener(menu.OnBackBtnClick);
        bar.menuButton = menu;
        barObj.SetActive(true);
        return manager;
    }

    static void BuildTableView(Transform canvas)
    {
        GameObject tableObj = UI("TableView", canvas);
        tableObj.SetActive(false);
        UITableView table = tableObj.AddComponent<UITableView>();
        RectTransform right = (RectTransform)UI("RightPanel", tableObj.transform).transform;
        right.sizeDelta = new Vector2(400, 1000);
        // The table keeps the 400 by 1000 panel that holds the tab contents.
        Set(table, "rightRectTransform", right);
        DimLayer dim = UI("Dim", tableObj.transform).AddComponent<DimLayer>();
        dim.canvasGroup = dim.gameObject.AddComponent<CanvasGroup>();
        Set(table, "m_DimLayer", dim);

        Transform contents = UI("Contents", right).transform;
        // The contents holder is off, so no tab's content shows until the table turns one on.
        contents.gameObject.SetActive(false);
        RateTableContent rate = UI("Rate", contents).AddComponent<RateTableContent>();
        Btn("RateButton", rate.transform).onClick.AddListener(rate.OnRateClicked);
        TableViewContent facebook = UI("Facebook", contents).AddComponent<TableViewContent>();
        ChallengeTableViewContent challenge = UI("Challenge", contents).AddComponent<ChallengeTableViewContent>();
        // The challenge list gets its row template from ChallengeItem, which leaves that row
        // inactive.
        challenge.itemTemplate = ChallengeItem(UI("List", challenge.transform).transform);
        // The contents are in the order rate, second tab, challenge, the same order as the types
        // below, so the tab at index i matches the content at index i.
        table.tableContentList = new List<TableViewContent> { rate, facebook, challenge };

        table.tableBtnList = new List<UITableViewBtn>();
        // Each type names its tab through ToString, for example TAB_RATE gives the object name
        // "TabTAB_RATE".
        UITableView.TableType[] types = { UITableView.TableType.TAB_RATE, UITableView.TableType.TAB_FACEBOOK, UITableView.TableType.CHALLANGE };
        foreach (UITableView.TableType type in types)
        {
            Button tab = Btn("Tab" + type, tableObj.transform);
            UITableViewBtn tabBtn = tab.gameObject.AddComponent<UITableViewBtn>();
            tabBtn.tableBtnType = type;
            tabBtn.selectImage = UI<Image>("Selected", tab.transform);
            // The click is bound to this tab's own UITableViewBtn.
            tab.onClick.AddListener(tabBtn.OnTableViewBtnClicked);
            table.tableBtnList.Add(tabBtn);
        }
        tableObj.SetActive(true);
    }

    // A challenge row, kept inactive in the list as the template that the rows are cloned from.
    static UIChallengeListItem ChallengeItem(Transform list)
    {
        GameObject row = UI("Item", list);
        row.SetActive(false);
        // A fixed preferred height of 120 gives every cloned row the same height in a layout.
        row.AddComponent<LayoutElement>().preferredHeight = 120;
        UIChallengeListItem item = row.AddComponent<UIChallengeListItem>();
        item.mMidPanel = UI("MidPanel", row.transform).AddComponent<UIChallengeMidPanel>();
        item.mMidPanel.mPropName = UI<TextMeshProUGUI>("Name", item.mMidPanel.transform);
        GameObject barHolder = UI("ProgressHolder", item.mMidPanel.transform);
        // The progress bar is placed under its own holder inside the middle panel.
        item.mMidPanel.mProcessBar = UI("ProgressBar", barHolder.transform).AddComponent<UIDialogProgressBar>();
        item.mMidPanel.mProcessBar.fillImage = UI<Image>("Fill", item.mMidPanel.mProcessBar.transform);
        item.mMidPanel.mProcessBar.valueText = UI<Text>("Value", item.mMidPanel.mProcessBar.transform);
        item.mMidPanel.mReceiveBtn = Btn("Receive", item.mMidPanel.transform);
        // Each Icon call makes a new texture and sprite, so the receive button's sprite and the
        // disabled image are separate objects.
        item.mMidPanel.mReceiveBtn.image.sprite = Icon();
        UI<Text>("Label", item.mMidPanel.mReceiveBtn.transform);
        item.mMidPanel.mDisableImage = Icon();
        item.mRightProp = UI("Prop", row.transform).AddComponent<UIDialogProp>();
        item.mRightProp.propImage = UI<Image>("Image", item.mRightProp.transform);
        item.mRightProp.countText = UI<Text>("Count", item.mRightProp.transform);
        // The cast holds because UI gives every object it makes a RectTransform.
        item.mPropItem = (RectTransform)item.mRightProp.transform;
        return item;
    }

    static DialogManager BuildDialogs(Transform canvas, Transform templates, LevelGame game)
    {
        DialogManager manager = DialogRoot(canvas);

        // The start-game template is wired to this game and carries three stars and two toggles.
        PlayDialog play = DialogTemplate<PlayDialog>("PlayDialog", templates);
        play.levelGame = game;
        play.starsView = UI("Stars", play.transform).AddComponent<UIStarsView>();
        play.starsView.starOn = Icon();
        play.starsView.StarsList = new List<Image>();
        for (int i = 0; i < 3; i++)
        {
            Image star = UI<Image>("Star" + i, play.starsView.transform);
            // Each star gets its own new sprite, while starOn is a separate one.
            star.sprite = Icon();
            play.starsView.StarsList.Add(star);
        }
        play.add10BubbleToggle = UI<Toggle>("Add10Bubble", play.transform);
        play.doubleCoinsToggle = UI<Toggle>("DoubleCoins", play.transform);
        // One SimpleDialog template is made here and later registered for six dialog types, so all
        // six copy the same object.
        SimpleDialog simple = DialogTemplate<SimpleDialog>("SimpleDialog", templates);
        TutorialsDialog tutorials = DialogTemplate<TutorialsDialog>("TutorialsDialog", templates);
        // Only the tutorials dialog gets a description text.
        tutorials.descText = UI<TextMeshProUGUI>("Desc", tutorials.transform);

        Entry(manager, DialogType.Type.StartGame, play);
        // The lucky roll's window has its close button only.
        Entry(manager, DialogType.Type.LuckyRollDialog, DialogTemplate<SimpleDialog>("LuckyRollDialog", templates, false));
        Entry(manager, DialogType.Type.EvaluateRate, DialogTemplate<EvaluateRateDialog>("EvaluateRateDialog", templates));
        Entry(manager, DialogType.Type.Tutorials, tutorials);
        // Entry adds one record for each type, so this loop puts the same prefab into six records.
        foreach (DialogType.Type type in new[] { DialogType.Type.UnlockProp, DialogType.Type.UnlockFriend, DialogType.Type.UnlockStage,
            DialogType.Type.LoginFacebook, DialogType.Type.FacebookRate, DialogType.Type.Shop })
            Entry(manager, type, simple);
        return manager;
    }

    static DialogManager DialogRoot(Transform canvas)
    {
        DialogManager manager = UI<DialogManager>("Dialogs", canvas);
        manager.dialogRoot = manager.transform;
        return manager;
    }

    static T DialogTemplate<T>(string name, Transform templates, bool ok = true) where T : Dialog
    {
        // The object is made under the given holder, which is inactive here, so the dialog never
        // wakes itself.
        GameObject go = UI(name, templates);
        go.AddComponent<CanvasGroup>();
        T dialog = go.AddComponent<T>();
        // The title text is added only for SimpleDialog and its subtypes; the other dialogs get no
        // title here.
        if (dialog is SimpleDialog simple)
            simple.titleText = UI<Text>("Title", go.transform);
        // With ok = false the dialog has only the Close button.
        if (ok)
            Btn("Ok", go.transform);
        Btn("Close", go.transform);
        return dialog;
    }

    static void Entry(DialogManager manager, DialogType.Type type, Dialog prefab)
    {
        // dialogPrefabs must already exist, and nothing here checks for a type that is already
        // registered.
        manager.dialogPrefabs.Add(new DialogManager.DialogPrefab { type = type, prefab = prefab });
    }

    static Sprite Icon()
    {
        // Every call makes a new 100 by 100 texture and a sprite that covers all of it, with its
        // pivot at the center (0.5, 0.5).
        return Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
    }

    static GameObject UI(string name, Transform parent)
    {
        // The RectTransform is given at construction, so callers can cast transform to
        // RectTransform.
        GameObject go = new GameObject(name, typeof(RectTransform));
        // With false the object keeps its identity local position, rotation and scale under the
        // new parent, instead of keeping its world placement.
        go.transform.SetParent(parent, false);
        return go;
    }

    static T UI<T>(string name, Transform parent) where T : Component
    {
        return UI(name, parent).AddComponent<T>();
    }

    static Button Btn(string name, Transform parent)
    {
        // The Image is made first and set as the button's target graphic, so the button's color
        // transitions tint this image.
        Image image = UI<Image>(name, parent);
        Button button = image.gameObject.AddComponent<Button>();
        Set(button, "m_TargetGraphic", image);
        return button;
    }
}
