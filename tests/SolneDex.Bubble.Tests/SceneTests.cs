/*
 * Tests that the launcher starts the game services and opens the Level scene, that scene loads go
 * through the loading screen, and that the back button and the event dispatcher work. MapScene
 * records each lifecycle callback it receives. Service writes the order of its Init and
 * OnFinishSetup calls into a shared static string. MapBuilder is registered as the builder for
 * "Level", so every load of that scene makes a fresh MapScene with two Service children.
 */
using System;
using System.Reflection;
using SolneDex.Bubble;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace SolneDex.Bubble.Tests
{
    public class SceneTests : World
    {
        /// <summary>
        /// MapScene counts its callbacks and keeps the settings it is handed, so tests can check
        /// that each callback ran once and saw the right data.
        /// </summary>
        public class MapScene : BaseScene
        {
            public SceneSettings settings;
            public int setups, unloads, ready;
            public override SceneInfo.Type SceneType { get { return SceneInfo.Type.Level; } }
            public override void OnFinishPreSetupScene(SceneSettings s) { settings = s; base.OnFinishPreSetupScene(s); }
            public override void OnFinishSetupScene() { setups++; base.OnFinishSetupScene(); }
            public override void OnFinishUnLoadScene() { unloads++; base.OnFinishUnLoadScene(); }
            /// <summary>
            /// This override does not call the base method; it only counts.
            /// </summary>
            internal override void OnSceneReady(OnSceneReadyEvent e) { ready++; }
        }

        public class Service : BaseGameService
        {
            /// <summary>
            /// The string is static, so it is shared by every Service and by every test that uses
            /// it, which is why the test clears it first.
            /// </summary>
            public static string order = "";
            public int priority;
            public override int InitPriority { get { return priority; } }
            /// <summary>
            /// Init writes the priority and OnFinishSetup writes "setup" plus the priority, so the
            /// string shows both the order of the services and that all Inits run before any setup.
            /// </summary>
            internal override void Init(EventDispatcher e) { base.Init(e); order += priority + ";"; }
            public override void OnFinishSetup() { order += "setup" + priority + ";"; }
        }

        static void MapBuilder()
        {
            var root = new GameObject("Map");
            // The root stays inactive until both services have their priority set, so Unity runs
            // no Awake or OnEnable on them while the priority still holds its default value.
            root.SetActive(false);
            root.AddComponent<MapScene>();
            // The services are created with priority 5 first and -2 second, so an init order of -2
            // before 5 comes from InitPriority and not from creation order.
            foreach (int p in new[] { 5, -2 })
            {
                var s = new GameObject("Service" + p).AddComponent<Service>();
                s.priority = p;
                s.transform.SetParent(root.transform, false);
            }
            root.SetActive(true);
        }

        [Fact]
        public void TheGameStartsItsServicesAndOpensTheMap()
        {
            SceneManager.RegisterScene("Level", MapBuilder);
            AudioTree();
            int announced = 0;
            SystemService.Events.OnEvent<OnSystemServiceLoadedEvent>().Subscribe(e => announced++);
            Make<GameLauncher>();
            Engine.Frames(2);

            // Eleven OnSystemServiceLoadedEvent events are expected within the two frames.
            Assert.Equal(11, announced);
            Assert.Contains("System service loaded: LevelManagerService", Log.ToString());
            Assert.Contains("Scene loaded: Level", Log.ToString());
            Assert.Equal("Level", SceneManager.GetActiveScene().name);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<MapScene>());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void LoadSceneShowsLoadingHandsOverSettingsAndReplacesTheOldScene()
        {
            SceneManager.RegisterScene("Level", MapBuilder);
            SceneManager.RegisterScene("MainMenu", () => new GameObject("Menu"));
            Service.order = "";
            var old = new GameObject("OldSceneObject");
            var kept = new GameObject("Kept");
            // Kept is marked DontDestroyOnLoad and must outlive the scene change, while
            // OldSceneObject must not.
            UnityEngine.Object.DontDestroyOnLoad(kept);
            var scenes = SceneManagerService.Instance;
            var settings = new LevelSceneSettings();

            scenes.LoadScene(SceneInfo.Type.Level, settings, 0.5f);
            Assert.True(scenes.IsInSceneTransition);
            Assert.NotNull(Get(LoadingSceneService.Instance, "_loadingUI"));
            // This second load arrives while the first transition is still running and is ignored,
            // so the scene at the end is still Level.
            scenes.LoadScene(SceneInfo.Type.MainMenu, null, 0f);
            // The old scene is still present at 0.4 and gone at 0.6, so the switch happens at
            // about the 0.5 delay that was passed in.
            Run(0.4f);
            Assert.True(old != null);
            Run(0.2f);

            Assert.False(scenes.IsInSceneTransition);
            Assert.True(old == null);
            Assert.True(kept != null);
            Assert.Equal("Level", SceneManager.GetActiveScene().name);
            var map = UnityEngine.Object.FindObjectOfType<MapScene>();
            // The scene receives the same settings object that was given to LoadScene, not a copy.
            Assert.Same(settings, map.settings);
            Assert.Equal(1, map.setups);
            // Lower InitPriority runs first (-2 before 5), and OnFinishSetup calls follow only
            // after every Init.
            Assert.Equal("-2;5;setup-2;setup5;", Service.order);

            map.Publish(new OnSceneReadyEvent());
            Assert.Equal(1, map.ready);
            // Loading Level again unloads the current map once and destroys it. The new MapScene
            // gets null, because these settings were null.
            scenes.LoadScene(SceneInfo.Type.Level, null, 0f);
            Engine.Frame();
            Assert.Equal(1, map.unloads);
            Assert.True(map == null);
            Assert.Null(UnityEngine.Object.FindObjectOfType<MapScene>().settings);
        }

        [Fact]
        public void BackButtonLoadsTheMenuButNotDuringATransition()
        {
            SceneManager.RegisterScene("Level", MapBuilder);
            SceneManager.RegisterScene("MainMenu", () => new GameObject("Menu"));
            var back = Make<BackBtn>();
            SceneManagerService.Instance.LoadScene(SceneInfo.Type.Level, null, 0.5f);
            // The button is pressed while the Level transition is running, so the press is ignored
            // and the active scene is still Level after 1 second.
            back.gotoBack();
            Run(1f);
            Assert.Equal("Level", SceneManager.GetActiveScene().name);

            // A new button is made once Level is active, and this press does reach MainMenu within
            // half a second.
            back = Make<BackBtn>();
            back.gotoBack();
            Run(0.5f);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        }

        static int s_count;
        /// <summary>
        /// Count is generic so that reflection can close it over the private nested DumpyEvent
        /// type, which the test cannot name directly.
        /// </summary>
        static void Count<T>(T e) { s_count++; }

        [Fact]
        public void EventsReachTheirSubscribersUntilTheyUnsubscribe()
        {
            var dispatcher = new EventDispatcher();
            int got = 0;
            Action<OnSceneReadyEvent> handler = e => got++;
            dispatcher.OnEvent<OnSceneReadyEvent>().Subscribe(handler);
            dispatcher.Publish(new OnSceneReadyEvent());
            // A GameState event has no subscriber here and must not reach the OnSceneReadyEvent
            // handler, so got stays at 1.
            dispatcher.Publish(new SolneDex.Bubble.Play.GameState());
            dispatcher.OnEvent<OnSceneReadyEvent>().Unsubscribe(handler);
            dispatcher.Publish(new OnSceneReadyEvent());
            Assert.Equal(1, got);

            var test = Make<TestEventDispatch>();
            Engine.Frame();
            Type dumpy = typeof(TestEventDispatch).GetNestedType("DumpyEvent", BindingFlags.NonPublic);
            // DumpyEvent is not public, so the channel, the delegate and the Subscribe call are
            // all built through reflection on the dispatcher that TestEventDispatch keeps in a
            // private field.
            object channel = typeof(EventDispatcher).GetMethod("OnEvent").MakeGenericMethod(dumpy).Invoke(Get(test, "dispatcher"), null);
            Delegate count = Delegate.CreateDelegate(typeof(Action<>).MakeGenericType(dumpy),
                typeof(SceneTests).GetMethod("Count", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(dumpy));
            channel.GetType().GetMethod("Subscribe").Invoke(channel, new object[] { count });
            s_count = 0;
            Engine.Frames(2);
            // TestEventDispatch publishes 400 DumpyEvents over the two frames.
            Assert.Equal(400, s_count);
        }
    }
}
