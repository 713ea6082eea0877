using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// Connects the status bar to its scene: the scene's status bar events reach the bar, and the
    /// bar's messages go to the scene. IsGameInterface is false on the map and true once a level is
    /// being started.
    /// </summary>
    public class StatusBarManager : MonoBehaviour
    {
        public static bool IsGameInterface;

        public StatusBar statusBar;

        private BaseScene _scene;

        void Awake()
        {
            _scene = GetComponentInParent<BaseScene>();
            _scene.OnEvent<OnStatusBarVisibleEvent>().Subscribe(OnVisible);
            _scene.OnEvent<OnStatusBarHidEvent>().Subscribe(OnHid);
            _scene.OnEvent<SystemBarCmdLockMenuBtn>().Subscribe(OnLockMenuBtn);
            _scene.OnEvent<SystemBarCmdCtrMenuBtn>().Subscribe(OnCtrMenuBtn);
        }

        void OnDestroy()
        {
            _scene.OnEvent<OnStatusBarVisibleEvent>().Unsubscribe(OnVisible);
            _scene.OnEvent<OnStatusBarHidEvent>().Unsubscribe(OnHid);
            _scene.OnEvent<SystemBarCmdLockMenuBtn>().Unsubscribe(OnLockMenuBtn);
            _scene.OnEvent<SystemBarCmdCtrMenuBtn>().Unsubscribe(OnCtrMenuBtn);
        }

        public void Publish<T>(T e)
        {
            _scene.Publish(e);
        }

        void OnVisible(OnStatusBarVisibleEvent e)
        {
            statusBar.showFeature(e.featureFlag, true);
        }

        void OnHid(OnStatusBarHidEvent e)
        {
            statusBar.showFeature(e.featureFlag, false);
        }

        void OnLockMenuBtn(SystemBarCmdLockMenuBtn e)
        {
            statusBar.menuButton.lockMenuBtn(e.isLocked);
        }

        void OnCtrMenuBtn(SystemBarCmdCtrMenuBtn e)
        {
            statusBar.menuButton.controlMenuBtn(e.isOpen);
        }
    }
}
