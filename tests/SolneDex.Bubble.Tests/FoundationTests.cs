/*
 * Tests small shared components one at a time, each built by hand on fresh GameObjects in the
 * World harness. Objects that read their fields on start are usually created inactive, given
 * private fields through Set, and only then activated, so the component starts with a full setup.
 * Time passes through Run or Engine.Frame. The tests then assert on what is left afterwards: the
 * timings of a cut scene, parsed values, layout sizes, sprites and rotations.
 */
using System.Collections.Generic;
using SolneDex.Bubble;
using SolneDex.SeqAction;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SolneDex.Bubble.Tests
{
    public class FoundationTests : World
    {
        /// <summary>
        /// Builds a two-dialog story inside an inactive root and fills the caller's list with the
        /// same DialogInfo objects, so the test can inspect them. The root is activated last, once
        /// Dialogs, the action manager and onCompleted are all set.
        /// </summary>
        SImpleCutScene MakeCutScene(List<SImpleCutScene.DialogInfo> dialogs)
        {
            var root = new GameObject("Story");
            root.SetActive(false);
            root.AddComponent<CanvasGroup>();
            var scene = root.AddComponent<SImpleCutScene>();
            for (int i = 0; i < 2; i++)
            {
                var di = new SImpleCutScene.DialogInfo { Dialog = new GameObject("Dialog" + i), textStr01 = "Hi", textStr02 = "Go" };
                di.Dialog.transform.SetParent(root.transform, false);
                di.image01 = Make<Image>("a", di.Dialog.transform);
                // Each image gets a CanvasGroup because the fade is read from its alpha, as the
                // first test does after 3.2 of run time.
                di.image01.gameObject.AddComponent<CanvasGroup>();
                di.image02 = Make<Image>("b", di.Dialog.transform);
                di.image02.gameObject.AddComponent<CanvasGroup>();
                di.text01 = Make<Text>("t1", di.Dialog.transform);
                di.text02 = Make<Text>("t2", di.Dialog.transform);
                dialogs.Add(di);
            }
            // Set writes the private fields by name; the array is a copy of the list but holds the
            // same DialogInfo objects.
            Set(scene, "Dialogs", dialogs.ToArray());
            Set(scene, "_actionManager", root.AddComponent<SequenceActionManager>());
            scene.onCompleted = new SImpleCutScene.OnStoryLineCompete();
            root.SetActive(true);
            return scene;
        }

        /// <summary>
        /// Traces one story. Dialog 0 appears between 1.9 and 2.1, its image is fully faded in by
        /// 3.2, and its two texts are filled by 5.2. It still stands at 10.2 because a step waits
        /// for a click. The first click moves to dialog 1, only the second click completes the
        /// story, and the object is gone 0.6 later.
        /// </summary>
        [Fact]
        public void StoryCutSceneRunsItsStepsWaitsForTheSkipsAndFadesOut()
        {
            var dialogs = new List<SImpleCutScene.DialogInfo>();
            var scene = MakeCutScene(dialogs);
            int completed = 0;
            scene.onCompleted.AddListener(() => completed++);

            Run(1.9f);
            Assert.False(dialogs[0].Dialog.activeSelf);
            Run(0.2f);
            Assert.True(dialogs[0].Dialog.activeSelf);
            Assert.True(dialogs[0].image01.enabled);
            Run(1.1f);
            Assert.Equal(1f, dialogs[0].image01.GetComponent<CanvasGroup>().alpha);
            Run(2f);
            Assert.Equal("Hi", dialogs[0].text01.text);
            Assert.Equal("Go", dialogs[0].text02.text);
            Run(5f);
            Assert.True(dialogs[0].Dialog.activeSelf);

            scene.OnPanelClick();
            Run(0.1f);
            Assert.False(dialogs[0].Dialog.activeSelf);
            Assert.True(dialogs[1].Dialog.activeSelf);
            Run(4f);
            // Four more units of time without a click do not complete the story.
            Assert.Equal(0, completed);
            scene.OnPanelClick();
            Run(0.1f);
            Assert.Equal(1, completed);
            Assert.True(scene != null);
            Run(0.6f);
            // Unity's overloaded equality makes a destroyed component compare equal to null.
            Assert.True(scene == null);
        }

        /// <summary>
        /// A click at 0.5, long before dialog 0 would appear on its own, skips the running step, so
        /// dialog 0 is shown 0.1 later. The skip button raises onCompleted at once, with no Run in
        /// between, and turns off input on the root's CanvasGroup before the object is destroyed.
        /// </summary>
        [Fact]
        public void StoryCutSceneSkipButtonFinishesAtOnceAndPanelClickSkipsTheRunningStep()
        {
            var dialogs = new List<SImpleCutScene.DialogInfo>();
            var scene = MakeCutScene(dialogs);
            Run(0.5f);
            scene.OnPanelClick();
            Run(0.1f);
            Assert.True(dialogs[0].Dialog.activeSelf);

            int completed = 0;
            scene.onCompleted.AddListener(() => completed++);
            scene.OnSkipButtonClick();
            Assert.Equal(1, completed);
            Assert.False(scene.GetComponent<CanvasGroup>().interactable);
            Run(0.6f);
            Assert.True(scene == null);
        }

        [Fact]
        public void SplashParserReadsTrimsDefaultsAndSplitsTags()
        {
            // The values carry spaces so the assertions show trimming: img and each ok entry are
            // trimmed, and tag is split at the comma with each part trimmed. The missing name
            // falls back to "Featured Game".
            var parser = new SplashFileParser("{\"img\":\" a.png \",\"duration\":5,\"ok\":[\" x \"],\"tag\":\" new,hot \"}");
            parser.StartParser();
            SplashItem item = parser.GetSplashItem();
            Assert.Equal("a.png", item.img);
            Assert.Equal(5, item.duration);
            Assert.Equal(new[] { "x" }, item.ok);
            Assert.Equal(new[] { "new", "hot" }, item.tag);
            Assert.Equal("Featured Game", item.name);

            var kept = new SplashItem { img = "old", name = "Mine" };
            // Input that is a JSON array rather than an object leaves the item given through
            // SetItem unchanged.
            var other = new SplashFileParser("[1,2]");
            other.SetItem(kept);
            other.StartParser();
            Assert.Equal("old", kept.img);
            Assert.Equal("Mine", kept.name);
        }

        [Fact]
        public void ParseParamsReadsOnlyBracedPairs()
        {
            // Only pairs inside braces count: "kr = 3" has no braces and "{=4}" has an empty key,
            // so two entries remain, with keys and values trimmed.
            var map = TextUtils.parseParams(" {id = 1},{bt = 2},kr = 3,{=4} ");
            Assert.Equal(2, map.Count);
            Assert.Equal("1", map["id"]);
            Assert.Equal("2", map["bt"]);
            Assert.Empty(TextUtils.parseParams("   "));
        }

        /// <summary>
        /// Two separate subclasses give each part of the test its own static instance.
        /// </summary>
        public class Probe : SA_Singleton<Probe> { }
        public class Quitter : SA_Singleton<Quitter> { }

        [Fact]
        public void SingletonFindsOrCreatesItsInstanceAndIsNullAfterQuit()
        {
            // Instance finds the instance already placed rather than making a second one.
            var placed = Make<Probe>();
            Assert.Same(placed, Probe.Instance);
            // Destroyed with its scene while the game goes on: the next caller gets a new one.
            UnityEngine.Object.DestroyImmediate(placed.gameObject);
            Assert.NotNull(Probe.Instance);

            // With none in the scene, Instance creates one on a GameObject named after the type;
            // after quit, Instance returns null.
            Quitter created = Quitter.Instance;
            Assert.Equal("Quitter", created.gameObject.name);
            Engine.ApplicationQuit();
            Assert.Null(Quitter.Instance);
        }

        [Fact]
        public void CameraFitsTheWidthWhenTheScreenChanges()
        {
            // As a scene loads it: no camera assigned to the resizer, Awake once the object is active.
            var go = new GameObject("Main Camera");
            // The object is inactive while the tag and components are added, so Awake runs with
            // the camera already present.
            go.SetActive(false);
            go.tag = "MainCamera";
            go.AddComponent<CameraResize>();
            var camera = go.AddComponent<Camera>();
            camera.orthographicSize = 5f;
            go.SetActive(true);
            Engine.Frame();
            // The first frame leaves the size alone; only a screen change sets it.
            Assert.Equal(5f, camera.orthographicSize);
            Screen.SetResolution(1080, 1920, true);
            Engine.Frame();
            // For 1080 by 1920 the expected size is 1920 / 1080 × 6.4 / 2 ≈ 5.689, compared to
            // four decimal places.
            Assert.Equal(1920f / 1080f * 6.4f / 2f, camera.orthographicSize, 4);
        }

        [Fact]
        public void CameraDisablerTurnsItsCameraOff()
        {
            var go = new GameObject("cam");
            go.SetActive(false);
            var camera = go.AddComponent<Camera>();
            go.AddComponent<CameraDisabler>();
            go.SetActive(true);
            // The camera is off right after activation, with no frame run.
            Assert.False(camera.enabled);
        }

        [Fact]
        public void StarViewShowsTheClampedStarCount()
        {
            var view = Make<UIStarsView>();
            Sprite off = Resources.Load<Sprite>("off");
            view.starOn = Resources.Load<Sprite>("on");
            view.StarsList = new List<Image>();
            for (int i = 0; i < 3; i++)
            {
                var image = Make<Image>("star" + i, view.transform);
                image.sprite = off;
                view.StarsList.Add(image);
            }
            // With 2 stars, images 0 and 1 get the on sprite through overrideSprite, while image 2
            // keeps the off sprite; each star is also sized to 100 by 100.
            view.updateStarUI(2);
            Assert.Same(view.starOn, view.StarsList[1].overrideSprite);
            Assert.Same(off, view.StarsList[2].overrideSprite);
            Assert.Equal(new Vector2(100f, 100f), view.StarsList[0].rectTransform.sizeDelta);
            // A count of 9 is clamped to the three stars there are, and -1 is clamped to none, so
            // every image shows off again.
            view.updateStarUI(9);
            Assert.Same(view.starOn, view.StarsList[2].overrideSprite);
            view.updateStarUI(-1);
            Assert.Same(off, view.StarsList[0].overrideSprite);
        }

        [Fact]
        public void LoadingSpinnerTurnsOnceASecond()
        {
            var spinner = Make<SimpleLoadingProgress>();
            spinner.gameObject.SetActive(false);
            var image = Make<Image>("spin", spinner.transform);
            Set(spinner, "_loadingImage", image);
            spinner.gameObject.SetActive(true);
            // After a quarter of a second the image is full, fills counterclockwise and stands at
            // 270 degrees, a quarter turn the negative way.
            Run(0.25f);
            Assert.Equal(1f, image.fillAmount);
            Assert.False(image.fillClockwise);
            Assert.Equal(270f, image.rectTransform.eulerAngles.z, 0);
        }

        [Fact]
        public void WrapElementTakesTheBoxOfItsChildren()
        {
            var wrap = new GameObject("wrap", typeof(RectTransform)).AddComponent<WrapChildrenElement>();
            var a = new GameObject("a", typeof(RectTransform)).GetComponent<RectTransform>();
            a.SetParent(wrap.transform, false);
            a.sizeDelta = new Vector2(50, 20);
            a.anchoredPosition = new Vector2(100, 0);
            var b = new GameObject("b", typeof(RectTransform)).GetComponent<RectTransform>();
            b.SetParent(wrap.transform, false);
            b.sizeDelta = new Vector2(10, 10);
            b.anchoredPosition = new Vector2(0, 40);
            // With the default centred anchors and pivots, child a spans x 75 to 125 and y -10 to
            // 10, and child b spans x -5 to 5 and y 35 to 45. The box is therefore -5 to 125,
            // width 130, and -10 to 45, height 55. Min width equals preferred width.
            wrap.CalculateLayoutInputHorizontal();
            wrap.CalculateLayoutInputVertical();
            Assert.Equal(130f, wrap.preferredWidth);
            Assert.Equal(130f, wrap.minWidth);
            Assert.Equal(55f, wrap.preferredHeight);
        }

        [Fact]
        public void PlayButtonAnimatesOnlyAfterFiveSeconds()
        {
            var go = new GameObject("play");
            go.SetActive(false);
            go.AddComponent<Animation>().clip = new AnimationClip { name = "Idle" };
            var button = go.AddComponent<PlayBtnAnimation>();
            button.rate = 1000;
            go.SetActive(true);
            // Nothing plays at 4.9; by 5.1 the animation runs, and stop ends it at once.
            Run(4.9f);
            Assert.False(button.isPlaying());
            Run(0.2f);
            Assert.True(button.isPlaying());
            button.stop();
            Assert.False(button.isPlaying());
        }
    }
}
