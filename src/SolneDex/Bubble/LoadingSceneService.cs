/*
 * Creates one loading screen, optionally shown after a delay, and keeps it across scene loads
 * until DestroyLoadingUI lets it go. While one exists, further ShowLoading calls do nothing.
 */
using System.Collections;
using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// Shows the loading UI over a scene switch; it is kept across the switch until the new scene is ready.
    /// </summary>
    public class LoadingSceneService : SystemService
    {
        [SerializeField]
        private GameObject _loadingUIPrefab;

        private GameObject _loadingUI;

        public static LoadingSceneService Instance
        {
            get { return SingletonMonoBehavior<LoadingSceneService>.Instance; }
        }

        public void ShowLoading(float delay)
        {
            if (_loadingUI != null)
                return;

            _loadingUI = _loadingUIPrefab != null ? Instantiate(_loadingUIPrefab) : new GameObject("LoadingUI");
            // DontDestroyOnLoad keeps the screen alive when the scene switches.
            DontDestroyOnLoad(_loadingUI);
            if (delay > 0f)
            {
                _loadingUI.SetActive(false);
                StartCoroutine(ShowAfter(_loadingUI, delay));
            }
        }

        private IEnumerator ShowAfter(GameObject loadingUI, float delay)
        {
            yield return new WaitForSeconds(delay);
            // The screen may already be destroyed when the delay ends, which the null check
            // catches.
            if (loadingUI != null)
                loadingUI.SetActive(true);
        }

        public void DestroyLoadingUI(float delay)
        {
            if (_loadingUI == null)
                return;

            Destroy(_loadingUI, delay);
            // The reference is cleared at once, so a new ShowLoading can make a fresh screen while
            // the old one waits out its delay.
            _loadingUI = null;
        }
    }
}
