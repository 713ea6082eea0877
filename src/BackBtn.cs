/*
 * Returns to the main menu scene when invoked, and ignores the request while a scene transition is
 * already running.
 */
using UnityEngine;
using SolneDex;

public class BackBtn : MonoBehaviour
{
    public void gotoBack()
    {
        var sceneManager = SingletonMonoBehavior<SceneManagerService>.Instance;
        if (sceneManager.IsInSceneTransition)
            return;

        sceneManager.LoadScene(SceneInfo.Type.MainMenu, null, 0.25f);
    }
}
