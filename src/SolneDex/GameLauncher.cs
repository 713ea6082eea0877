using System.Collections.Generic;
using UnityEngine;
using SolneDex.Bubble;
using SolneDex.Bubble.Audio;
using SolneDex.Bubble.Facebook;
using SolneDex.Analytics;
using SolneDex.Core;

namespace SolneDex
{
    /// <summary>
    /// Starts the game: sets up the system services on this kept object (those already on it keep their
    /// settings, the others are added), runs OnFinishPreSetup on all of them, then OnFinishSetup, announces
    /// each one and opens the level map.
    /// </summary>
    public class GameLauncher : MonoBehaviour
    {
        private readonly List<SystemService> _services = new List<SystemService>();

        void Start()
        {
            DontDestroyOnLoad(gameObject);

            AddService<SceneManagerService>();
            AddService<LoadingSceneService>();
            AddService<AudioManager>();
            AddService<Advertisement.AdvertisementManager>();
            AddService<UserProfileManager>();
            AddService<LevelManagerService>();
            AddService<ResourceManager>();
            AddService<GameDataService>();
            AddService<GameAnalyticsManager>();
            AddService<FacebookManager>();
            AddService<LocalPushManager>();

            foreach (SystemService service in _services)
                service.OnFinishPreSetup();
            foreach (SystemService service in _services)
                service.OnFinishSetup();
            foreach (SystemService service in _services)
            {
                Debug.Log("System service loaded: " + service.GetType().Name);
                SystemService.Events.Publish(new OnSystemServiceLoadedEvent { service = service });
            }

            // The main menu holds no code, so the start opens the map as the menu's play would.
            SceneManagerService.Instance.LoadScene(SceneInfo.Type.Level, null, 0f);
        }

        private void AddService<T>() where T : SystemService
        {
            T service = GetComponent<T>();
            _services.Add(service != null ? service : gameObject.AddComponent<T>());
        }
    }
}
