/*
 * Drives the level map scene end to end: launching it, returning with a game result, the dialog
 * chains that follow, the menu and top bar, the map scroller, page views, the side table,
 * challenges, tutorial events and the shop's billing data. Most tests start with LaunchMap and
 * then CloseDialogs, so no start-up dialog sits on top. ReturnFromPlay loads the Level scene
 * carrying a GamePlayResult, and PageView builds a standalone UIScrollPageView so paging can be
 * checked apart from the map. Dialogs are reached through TopDialog, and their effects are read
 * from Profile, PlayerPrefs, the log and scene events.
 */
using System.Collections.Generic;
using System.Linq;
using SolneDex.Bubble.Dialog;
using SolneDex.Bubble.Widget;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using Obj = UnityEngine.Object;

namespace SolneDex.Bubble.Tests
{
    public class MapTests : World
    {
        /// <summary>
        /// Cancels every dialog whose CanvasGroup still takes input, then runs 0.3 so the cancels
        /// are done before the caller goes on.
        /// </summary>
        static void CloseDialogs()
        {
            foreach (Dialog.Dialog d in Obj.FindObjectsOfType<Dialog.Dialog>().Where(d => d.GetComponent<CanvasGroup>().interactable))
                d.cancel();
            Run(0.3f);
        }

        /// <summary>
        /// Every result carries a score of 900, which the win test reads back from the saved level
        /// status. The load has no delay, and Run(1f) lets the scene start and handle the result.
        /// </summary>
        static void ReturnFromPlay(GamePlayResultType status, int level, int stars)
        {
            var result = new GamePlayResult { playStatus = status, levelName = level, score = 900, stars = stars };
            SceneManagerService.Instance.LoadScene(SceneInfo.Type.Level, new LevelSceneSettings { gamePlayResult = result }, 0f);
            Run(1f);
        }

        // Where the page sits in the viewport (zero: in view).
        static Vector2 Shown(UIScrollPageView view, int page)
        {
            // For example, content at -1280 and page 1 at 1280 give 0, which means page 1 is in
            // view.
            return view.Content.anchoredPosition + view.getPages()[page].anchoredPosition;
        }

        // A page view of one viewport (720 by 1280, stretched over its frame) and the main camera.
        static UIScrollPageView PageView(UIScrollPageView.Direction direction, Vector2 contentSize, int pages)
        {
            // The camera is tagged main so Camera.main finds it.
            Make<Camera>("Camera").gameObject.tag = "MainCamera";
            var view = Make<UIScrollPageView>();
            // Kept inactive until the viewport, content and direction are set through Set.
            view.gameObject.SetActive(false);
            var frame = new GameObject("Frame", typeof(RectTransform)).transform as RectTransform;
            frame.sizeDelta = new Vector2(720, 1280);
            var viewport = new GameObject("Viewport", typeof(RectTransform)).transform as RectTransform;
            viewport.SetParent(frame, false);
            // Anchors stretched over the frame with a zero sizeDelta give the viewport the frame's
            // 720 by 1280, which a later test reads back.
            viewport.anchorMin = Vector2.zero;
            viewport.anchorMax = Vector2.one;
            viewport.sizeDelta = Vector2.zero;
            var content = new GameObject("Content", typeof(RectTransform)).transform as RectTransform;
            content.sizeDelta = contentSize;
            Set(view, "_Viewport", viewport);
            Set(view, "_Content", content);
            Set(view, "direction", direction);
            view.gameObject.SetActive(true);
            // Pages go under the content and into the list that getPages returns; Init(0) starts
            // on the first page.
            for (int i = 0; i < pages; i++)
            {
                var page = new GameObject("Page" + i, typeof(RectTransform)).transform as RectTransform;
                page.SetParent(content, false);
                view.getPages().Add(page);
            }
            view.Init(0);
            Run(0.1f);
            return view;
        }

        static void Drag(UIScrollPageView view, Vector2 delta)
        {
            // The whole delta goes into a single OnDrag between begin and end, and half a second
            // lets the view settle on its page.
            var drag = new PointerEventData(null) { delta = delta };
            view.OnBeginDrag(drag);
            view.OnDrag(drag);
            view.OnEndDrag(drag);
            Run(0.5f);
        }

        [Fact]
        public void EnteringTheMapOpensTheLastPlayedStageAndShowsTheBarWhenNoDialogIsOpen()
        {
            // Last played level 7 puts the map on page 1, not a sub-page, with page 1 centred. The
            // loading UI is cleared, the top bar is shown and no exception was raised.
            PlayerPrefs.SetInt("RecordLastPlayLevel", 7);
            LevelScene scene = LaunchMap();
            CloseDialogs();

            Assert.False(scene.PageView.IsSubPageMap());
            Assert.Equal(1, scene.PageView.getCurPageIndex());
            Assert.Equal(0f, Shown(scene.PageView, 1).x, 1);
            Assert.Null(Get(LoadingSceneService.Instance, "_loadingUI"));
            Assert.True(scene.GetComponentInChildren<TopbarAnim>(true).gameObject.activeSelf);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AnUnlockedLevelOpensThePlayDialogWhosePlayStartsGamePlayWithTheBoosters()
        {
            // Level 1 has two stars, so the play dialog later shows stars 0 and 1 on and star 2
            // off.
            Unlock(1, 2);
            LevelScene scene = LaunchMap();
            CloseDialogs();
            ((MainLevelPageViewCell)scene.PageView.getCurPageView()).OnStageClicked();
            var cell = (SubLevelPageViewCell)scene.PageView.getCurPageView();
            // Index 1 opens no dialog; index 0 opens the one for level 1.
            cell.OnLevelClicked(1);
            Assert.Null(TopDialog<PlayDialog>());

            cell.OnLevelClicked(0);
            // A DoubleCoins item given while the dialog is open is gone after the close button.
            Profile.m_inventory.SetItem(InventoryItemType.Name.DoubleCoins, 1);
            TopDialog<PlayDialog>().OnCloseClicked();
            Assert.Equal(0, Profile.m_inventory.GetItemCount(InventoryItemType.Name.DoubleCoins));
            Run(0.3f);
            cell.OnLevelClicked(0);
            PlayDialog play = TopDialog<PlayDialog>();
            Engine.Frame();
            Assert.Equal(play.starsView.starOn, play.starsView.StarsList[1].overrideSprite);
            Assert.NotEqual(play.starsView.starOn, play.starsView.StarsList[2].overrideSprite);
            // With the toggle on, play carries the DoubleCoins booster into the game scene for
            // level 1, switches the status bar to the game interface and records level 1 as last
            // played.
            play.doubleCoinsToggle.isOn = true;
            play.OnPlayClicked();
            Run(1.5f);

            PlaySceneSettings settings = Play.GamePlayScene.Instance.sceneSettings;
            Assert.Equal(1, settings.levelIndex);
            Assert.True(settings.HasBooster(PreGameBoosterType.DoubleCoins));
            Assert.True(StatusBarManager.IsGameInterface);
            Assert.Equal(1, LevelManagerService.Instance.m_RecordLastPlayLevel);
        }

        [Fact]
        public void AWinSavesTheResultThenRatingUnlockPropAndLuckyRollPrecedeTheNextPlayDialog()
        {
            // Level 10 is passed with three stars while two stages are unlocked. The win brings,
            // in order, the rating dialog, whose OK logs a showRate call and marks the player
            // rated, then UnlockProp, then LuckyRoll. Only after these does the play dialog for
            // level 11 open.
            Unlock(10);
            PlayerPrefs.SetInt("UnlockedStageCount", 2);
            LaunchMap();
            CloseDialogs();
            ReturnFromPlay(GamePlayResultType.Win, 10, 3);

            TopDialog<EvaluateRateDialog>().OnOkClicked();
            Assert.Contains("AdvSDK: showRate", Log.ToString());
            Assert.True(Profile.IsPlayerRated());
            Run(0.3f);
            Assert.Equal(DialogType.Type.UnlockProp, TopDialog<SimpleDialog>().dialogType);
            TopDialog<SimpleDialog>().OnCloseClicked();
            Run(0.3f);
            Assert.Equal(DialogType.Type.LuckyRollDialog, TopDialog<SimpleDialog>().dialogType);
            TopDialog<SimpleDialog>().OnCloseClicked();
            Run(1f);

            // The result is saved with 3 stars and score 900, and level 11 is unlocked.
            LevelStatus passed = LevelManagerService.Instance.getLevelStatus(10);
            Assert.Equal(3, passed.stars);
            Assert.Equal(900, passed.score);
            Assert.False(LevelManagerService.Instance.getLevelStatus(11).isLocked);
            var info = (GamePlayDialogInfo)TopDialog<PlayDialog>().dialogInfo;
            Assert.Equal(11, ((PlaySceneEntrySettings)info.settings).LevelIndex);
            Assert.True(LevelScene.Instance.PageView.Enable);
        }

        [Fact]
        public void AWinBeforeALockedStageStartsItsCountdownAndALossReturnsToTheLevelsPage()
        {
            // Winning level 6 opens UnlockStage instead of the next level. Level 7 stays locked, a
            // countdown key is stored and the map stays off the sub-page.
            Unlock(6);
            LaunchMap();
            CloseDialogs();
            ReturnFromPlay(GamePlayResultType.Win, 6, 1);

            Assert.Equal(DialogType.Type.UnlockStage, TopDialog<SimpleDialog>().dialogType);
            Assert.True(LevelManagerService.Instance.getLevelStatus(7).isLocked);
            Assert.True(PlayerPrefs.HasKey("StageUnlockCountDown"));
            Assert.False(LevelScene.Instance.PageView.IsSubPageMap());

            // A loss returns to the sub-page map at page 1, with input enabled and no dialog
            // visible.
            ReturnFromPlay(GamePlayResultType.Lost, 5, 0);
            UIPageView view = LevelScene.Instance.PageView;
            Assert.True(view.IsSubPageMap());
            Assert.Equal(1, view.getCurPageIndex());
            Assert.True(view.Enable);
            Assert.Equal(0, LevelScene.Instance.levelGame.dialogManager.getVisibledDialogCount());
        }

        [Fact]
        public void TheLuckyRollPushOpensTheLuckyRollAndAnOrdinaryEntryPromptsTheFacebookLogin()
        {
            Unlock(7);
            // A launch from a push, marked by 1, opens LuckyRoll and starts its countdown. It also
            // sets the mark to -1, so the mark is used once.
            PlayerPrefs.SetInt(PlayerPropertyKey.FROM_PUSH_LANCHER_KEY, 1);
            LaunchMap();

            Assert.Equal(DialogType.Type.LuckyRollDialog, TopDialog<SimpleDialog>().dialogType);
            Assert.True(Core.LocalPushManager.Instance.isLuckyRollCountDownning);
            Assert.Equal(-1, PlayerPrefs.GetInt(PlayerPropertyKey.FROM_PUSH_LANCHER_KEY));

            CloseDialogs();
            // A later entry without the mark prompts the Facebook login.
            SceneManagerService.Instance.LoadScene(SceneInfo.Type.Level, null, 0f);
            Run(1f);
            Assert.Equal(DialogType.Type.LoginFacebook, TopDialog<SimpleDialog>().dialogType);
        }

        [Fact]
        public void TheMenuButtonOpensAndClosesItsMenuBackGoesToTheMainMenuAndTheTopBarSlides()
        {
            LevelScene scene = LaunchMap();
            CloseDialogs();
            MenuButton menu = scene.GetComponentInChildren<MenuButton>(true);
            var opened = new List<bool>();
            scene.OnEvent<OnMenuButtonClickedEvent>().Subscribe(e => opened.Add(e.isOpened));

            // The first click opens the pop circle and dim view and raises isOpened true; the
            // second closes both within 0.6 and raises false.
            menu.OnMenuSettingClick();
            Assert.True(menu.popCircle.activeSelf);
            Assert.True(menu.dimView.gameObject.activeSelf);
            Run(1.1f);
            // The menu's Facebook entry opens FacebookRate, and the leaderboards entry writes a
            // log line.
            menu.OnFacebookClicked();
            Assert.Equal(DialogType.Type.FacebookRate, TopDialog<SimpleDialog>().dialogType);
            menu.OnLeadBoardsClicked();
            Assert.Contains("Leaderboards:", Log.ToString());
            menu.OnMenuSettingClick();
            Run(0.6f);
            Assert.False(menu.popCircle.activeSelf);
            Assert.False(menu.dimView.gameObject.activeSelf);
            Assert.Equal(new[] { true, false }, opened);

            TopbarAnim top = scene.GetComponentInChildren<TopbarAnim>(true);
            // Closing the bar slides it out: it is still active at 0.5 and inactive by 1.1.
            // Showing it activates it at once.
            scene.levelGame.closeDefaultSceneSystemBar();
            Run(0.5f);
            Assert.True(top.gameObject.activeSelf);
            Run(0.6f);
            Assert.False(top.gameObject.activeSelf);
            scene.levelGame.showDefaultSceneSystemBar();
            Assert.True(top.gameObject.activeSelf);

            // Back loads the MainMenu scene.
            menu.OnBackBtnClick();
            Run(0.5f);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TheWorldMapGlidesSpringsBackAndKeepsItsPositionAndThePageViewTurnsPastHalfAPage()
        {
            LevelScene scene = LaunchMap();
            MapScroller scroller = scene.levelGame.mapScroller;
            Transform container = scroller.container.transform;
            float start = container.position.y;
            var up = new PointerEventData(null) { delta = new Vector2(0, 100) };
            // Two drags of 100 upward, and after release the map springs back to where it began
            // within 1.5.
            scroller.OnBeginDrag(up);
            scroller.OnDrag(up);
            scroller.OnDrag(up);
            scroller.OnEndDrag(up);
            Run(1.5f);
            Assert.Equal(start, container.position.y, 2);

            var down = new PointerEventData(null) { delta = new Vector2(0, -100) };
            // Five frames of downward drags give it speed. After release it keeps gliding down for
            // a while, then stops with zero velocity.
            scroller.OnPointerDown(down);
            scroller.OnBeginDrag(down);
            for (int i = 0; i < 5; i++)
            {
                scroller.OnDrag(down);
                Engine.Frame();
            }
            scroller.OnEndDrag(down);
            float released = container.position.y;
            Run(3f);
            Assert.True(container.position.y < released && released < start);
            Assert.Equal(Vector2.zero, scroller.swipeVelocity);
            float kept = container.position.y;

            UIPageView view = scene.PageView;
            // A drag of -300 leaves the view on page 0; a further -500 turns it to page 1,
            // centred. scrollToPage(0) then brings the content back to x 0.
            view.OnBeginDrag(down);
            view.OnDrag(new PointerEventData(null) { delta = new Vector2(-300, 0) });
            view.OnEndDrag(down);
            Run(0.5f);
            Assert.Equal(0, view.getCurPageIndex());
            view.OnDrag(new PointerEventData(null) { delta = new Vector2(-500, 0) });
            view.OnEndDrag(down);
            Run(0.5f);
            Assert.Equal(1, view.getCurPageIndex());
            Assert.Equal(0f, Shown(view, 1).x, 1);
            view.scrollToPage(0);
            Run(0.5f);
            Assert.Equal(0f, view.Content.anchoredPosition.x, 1);

            // Reloading the Level scene keeps the scroll position reached before.
            SceneManagerService.Instance.LoadScene(SceneInfo.Type.Level, null, 0f);
            Run(0.5f);
            Assert.Equal(kept, LevelScene.Instance.levelGame.mapScroller.container.transform.position.y, 2);
        }

        [Fact]
        public void AHorizontalMapFollowsTheFinger()
        {
            MapScroller scroller = LaunchMap().levelGame.mapScroller;
            // Switched to horizontal after launch; one drag of 100 moves the container's screen x
            // by 100, compared to one decimal place.
            scroller.scrollDirection = MapScroller.Orientation.HORIZONTAL;
            Transform container = scroller.container.transform;
            float start = Camera.main.WorldToScreenPoint(container.position).x;

            var drag = new PointerEventData(null) { delta = new Vector2(100, 0) };
            scroller.OnBeginDrag(drag);
            scroller.OnDrag(drag);
            Assert.Equal(start + 100, Camera.main.WorldToScreenPoint(container.position).x, 1);
        }

        [Fact]
        public void VerticalPagingReachesItsPage()
        {
            // Three pages of 1280 in 3840 of content; page 2 puts the content at y -2560.
            UIScrollPageView view = PageView(UIScrollPageView.Direction.VERTICAL, new Vector2(720, 3840), 3);

            view.scrollToPage(2);
            Run(0.5f);
            Assert.Equal(-2 * 1280f, view.Content.anchoredPosition.y, 1);
            Assert.Equal(0f, Shown(view, 2).y, 1);
            // 900 upward is past half of a 1280 page, so each drag moves back one page, and each
            // page ends centred.
            Drag(view, new Vector2(0, 900));
            Assert.Equal(1, view.getCurPageIndex());
            Assert.Equal(0f, Shown(view, 1).y, 1);
            Drag(view, new Vector2(0, 900));
            Assert.Equal(0, view.getCurPageIndex());
            Assert.Equal(0f, Shown(view, 0).y, 1);
        }

        [Fact]
        public void AStretchedViewportKeepsItsSizeAndALastPageDraggedPastHalfSnapsBack()
        {
            // One page in content twice the viewport's width.
            UIScrollPageView view = PageView(UIScrollPageView.Direction.HORIZONTAL, new Vector2(1440, 1280), 1);
            view.reset(0);
            Run(0.1f);
            Assert.Equal(new Vector2(720, 1280), view.getViewportSize());

            // The only page, dragged 600 left, past half its width, snaps back to page 0 centred.
            Drag(view, new Vector2(-600, 0));
            Assert.Equal(0, view.getCurPageIndex());
            Assert.Equal(0f, Shown(view, 0).x, 1);
        }

        [Fact]
        public void TheSideTableTabsOpenAndCloseThePanelAndTheRateRowAsksForTheRate()
        {
            LevelScene scene = LaunchMap();
            CloseDialogs();
            UITableView table = scene.GetComponentInChildren<UITableView>();
            float closedX = table.transform.position.x;
            DimLayer dim = (DimLayer)Get(table, "m_DimLayer");

            // Tab 2 opens the panel. It moves 4 units left in world space, the dim layer shows and
            // tab 2's content is active.
            table.tableBtnList[2].OnTableViewBtnClicked();
            Run(0.5f);
            Assert.True(table.TableViewIsOpened());
            Assert.Equal(closedX - 4f, table.transform.position.x, 2);
            Assert.True(dim.gameObject.activeSelf);
            Assert.True(table.tableContentList[2].gameObject.activeInHierarchy);

            // Tab 0, while the panel is open, only switches content and hides tab 2's; the rate
            // row then logs showRate.
            table.tableBtnList[0].OnTableViewBtnClicked();
            Assert.False(table.tableContentList[2].gameObject.activeSelf);
            ((RateTableContent)table.tableContentList[0]).OnRateClicked();
            Assert.Contains("AdvSDK: showRate", Log.ToString());
            // Tab 0 again, now the open tab, closes the panel back to its starting x and hides the
            // dim layer.
            table.tableBtnList[0].OnTableViewBtnClicked();
            Run(0.5f);
            Assert.False(table.TableViewIsOpened());
            Assert.Equal(closedX, table.transform.position.x, 2);
            Assert.False(dim.gameObject.activeSelf);
        }

        [Fact]
        public void AChallengeRowIsClaimableAtItsStarsAndPaysItsRewardOnce()
        {
            // Two levels at three stars give 6 stars, so the first challenge row can be claimed
            // and the second cannot.
            Unlock(1, 3);
            Unlock(2, 3);
            LevelScene scene = LaunchMap();
            UITableView table = scene.GetComponentInChildren<UITableView>();
            table.tableBtnList[2].OnTableViewBtnClicked();
            var content = (ChallengeTableViewContent)table.tableContentList[2];
            UIChallengeListItem[] rows = content.GetComponentsInChildren<UIChallengeListItem>();
            Assert.Equal(5, content.infoList.Count);
            Assert.True(rows[0].mMidPanel.mReceiveBtn.interactable);
            Assert.False(rows[1].mMidPanel.mReceiveBtn.interactable);
            int coins = Profile.m_inventory.GetItemCount(InventoryItemType.Name.Coin);

            // Clicking twice pays 100 coins only once. It records the 6-star challenge as received
            // and drops the row, taking the list from 5 to 4.
            rows[0].OnReceiveBtnClicked();
            rows[0].OnReceiveBtnClicked();
            Run(1f);
            Assert.Equal(coins + 100, Profile.m_inventory.GetItemCount(InventoryItemType.Name.Coin));
            Assert.True(Profile.IsReceivedChallengeStar(6));
            Assert.Equal(4, content.infoList.Count);
        }

        [Fact]
        public void AnAlphaPlaneSpawnedAfterItsAwakeFitsTheCamera()
        {
            Camera camera = Make<Camera>("Camera");
            camera.gameObject.tag = "MainCamera";
            var go = new GameObject("AlphaPlane");
            // Inactive until the renderer and filter are set.
            go.SetActive(false);
            AlphaPlane plane = go.AddComponent<AlphaPlane>();
            Set(plane, "_meshRender", go.AddComponent<MeshRenderer>());
            Set(plane, "_meshFilter", go.AddComponent<MeshFilter>());
            go.SetActive(true);

            // Spawning sizes the mesh to the camera view: with the camera's default orthographic
            // size of 5, it is 10 high and 10 × aspect wide.
            plane.OnSpawn();
            Vector3 size = go.GetComponent<MeshRenderer>().bounds.size;
            Assert.Equal(10f * camera.aspect, size.x, 3);
            Assert.Equal(10f, size.y, 3);
        }

        [Fact]
        public void TheTutorialDialogReportsPlayAndRestoresTheStatusBar()
        {
            LevelScene scene = LaunchMap();
            CloseDialogs();
            int code = 0, hid = 0, shown = 0;
            scene.OnEvent<OnDialogResultEvent>().Subscribe(e => code = e.resultCode);
            scene.OnEvent<OnStatusBarHidEvent>().Subscribe(e => hid = e.featureFlag);
            scene.OnEvent<OnStatusBarVisibleEvent>().Subscribe(e => shown = e.featureFlag);

            // Showing the tutorial hides the status bar with the OxygenTank flag. Play reports OK,
            // shows the bar with the same flag and leaves no dialog visible, all without running a
            // frame.
            scene.levelGame.showDialog(new TutorialsDialogInfor(1));
            Assert.Equal((int)StatusBarAnimEvent.Feature.OxygenTank, hid);
            TopDialog<TutorialsDialog>().OnPlayClicked();
            Assert.Equal(DialogResult.Result.OK, code);
            Assert.Equal(hid, shown);
            Assert.Equal(0, scene.levelGame.dialogManager.getVisibledDialogCount());
        }

        [Fact]
        public void TheShopsBillingDataRoundTrips()
        {
            var info = new ShopBillingInfo { hintAdsContent = "ads", billingItemList = new List<ShopBillingItem>
                { new ShopBillingItem(InventoryItemType.Name.Heart, "0.99", 2, 5, false, true) } };
            // Serialize, then deserialize. The read-back values are "ads", Heart, "0.99", 2, 5 and
            // hot sale on, compared as one tuple; a ShopDialogInfo built from the result has type
            // Shop.
            ShopBillingInfo back = ShopBillingInfo.deserializeToObj(info.toSerialize());

            ShopBillingItem item = back.billingItemList.Single();
            Assert.Equal(("ads", InventoryItemType.Name.Heart, "0.99", 2, 5, true), (back.hintAdsContent, item.type, item.price, item.skuIndex, item.buyCount, item.isHotSale));
            Assert.Equal(DialogType.Type.Shop, new ShopDialogInfo(back).dialogType);
        }
    }
}
