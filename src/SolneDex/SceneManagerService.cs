using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using SolneDex.Bubble;

namespace SolneDex
{
    /// <summary>
    /// Switches scenes. A switch shows the loading UI, waits the delay, lets the old scene unload, loads
    /// the new scene and hands it its settings. A load asked for during a switch is ignored.
    /// </summary>
    public class SceneManagerService : SystemService
    {
        private BaseScene _currentScene;

        public static SceneManagerService Instance
        {
            get { return SingletonMonoBehavior<SceneManagerService>.Instance; }
        }

        public bool IsInSceneTransition { get; private set; }

        public void LoadScene(SceneInfo.Type type, SceneSettings settings, float delay)
        {
            if (IsInSceneTransition)
                return;

            IsInSceneTransition = true;
            StartCoroutine(Transition(type, settings, delay));
        }

        private IEnumerator Transition(SceneInfo.Type type, SceneSettings settings, float delay)
        {
            SingletonMonoBehavior<LoadingSceneService>.Instance.ShowLoading(0f);
            yield return new WaitForSeconds(delay);

            if (_currentScene != null)
            {
                _currentScene.OnFinishUnLoadScene();
                Events.Publish(new OnUnLoadSceneEvent { name = _currentScene.SceneType });
            }

            Events.Publish(new OnLoadSceneEvent { name = type });
            SceneManager.LoadScene(type.ToString());

            Debug.Log("Scene loaded: " + type);
            _currentScene = FindObjectOfType<BaseScene>();
            if (_currentScene != null)
            {
                _currentScene.OnFinishPreSetupScene(settings);
                _currentScene.OnFinishSetupScene();
                Events.Publish(new OnSceneLoadedEvent { scene = _currentScene });
            }
            IsInSceneTransition = false;
        }
    }
}
