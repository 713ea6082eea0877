/*
 * Runs a scene's services through their setup. At pre-setup they are gathered, sorted and given
 * the scene's one dispatcher; at setup they are told it finished, in the same order. Events go
 * through OnEvent and Publish to that same dispatcher, which the services also hold.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SolneDex.Bubble;

namespace SolneDex
{
    /// <summary>
    /// Root of a scene. It owns the dispatcher that the scene's services share, sets those services up in
    /// InitPriority order and hands OnSceneReadyEvent to OnSceneReady.
    /// </summary>
    public abstract class BaseScene : MonoBehaviour
    {
        private readonly EventDispatcher _dispatcher = new EventDispatcher();
        private List<BaseGameService> _services = new List<BaseGameService>();

        public abstract SceneInfo.Type SceneType { get; }

        public EventDispatcher.EventChannel<T> OnEvent<T>()
        {
            return _dispatcher.OnEvent<T>();
        }

        public void Publish<T>(T e, bool p1 = false, bool p2 = false)
        {
            _dispatcher.Publish(e, p1, p2);
        }

        public virtual void OnFinishPreSetupScene(SceneSettings settings)
        {
            OnEvent<OnSceneReadyEvent>().Subscribe(OnSceneReady);
            // Passing true includes inactive children; lower InitPriority values init first, and
            // OrderBy is stable, so services with equal priority keep hierarchy order.
            _services = GetComponentsInChildren<BaseGameService>(true).OrderBy(s => s.InitPriority).ToList();
            foreach (BaseGameService service in _services)
            {
                service.Init(_dispatcher);
            }
        }

        /// <summary>
        /// Uses the list built at pre-setup; if this runs before that, the list is empty and no
        /// service is told.
        /// </summary>
        public virtual void OnFinishSetupScene()
        {
            foreach (BaseGameService service in _services)
            {
                service.OnFinishSetup();
            }
        }

        public virtual void OnFinishUnLoadScene()
        {
            OnEvent<OnSceneReadyEvent>().Unsubscribe(OnSceneReady);
        }

        internal virtual void OnSceneReady(OnSceneReadyEvent e)
        {
        }
    }
}
