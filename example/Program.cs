// The host's part of the game (what Unity does): registers the scene builders, builds the start object
// with the objects the editor's files would hold, runs frames and leaves the log on standard output.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SolneDex;
using SolneDex.Bubble;

public static class Program
{
    public static void Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
        Engine.Reset();

        SceneManager.RegisterScene("MainMenu", () => MainCamera());
        SceneManager.RegisterScene("Level", () => MainCamera());
        SceneManager.RegisterScene("GamePlay", () => MainCamera());

        GameObject start = new GameObject("GameLauncher");
        start.SetActive(false);
        Set(start.AddComponent<LoadingSceneService>(), "_loadingUIPrefab", LoadingUIPrefab());
        start.AddComponent<GameLauncher>();
        start.SetActive(true);

        Engine.Frames(frames);
        Console.Out.WriteLine("Ran " + frames + " frames; scene " + SceneManager.GetActiveScene().name + ".");
    }

    static Camera MainCamera()
    {
        GameObject go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        Camera camera = go.AddComponent<Camera>();
        camera.orthographic = true;
        go.AddComponent<CameraResize>().mCamera = camera;
        return camera;
    }

    // Prefabs are kept under an inactive holder, as a prefab asset is outside the scene.
    static GameObject Prefab(string name)
    {
        GameObject holder = GameObject.Find("Prefabs");
        if (holder == null)
        {
            holder = new GameObject("Prefabs");
            UnityEngine.Object.DontDestroyOnLoad(holder);
            holder.SetActive(false);
        }
        GameObject go = new GameObject(name);
        go.transform.SetParent(holder.transform, false);
        return go;
    }

    static GameObject LoadingUIPrefab()
    {
        GameObject ui = Prefab("LoadingUI");
        Image spinner = new GameObject("Spinner").AddComponent<Image>();
        spinner.transform.SetParent(ui.transform, false);
        Set(ui.AddComponent<SimpleLoadingProgress>(), "_loadingImage", spinner);
        return ui;
    }

    static void Set(object target, string field, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (f != null) { f.SetValue(target, value); return; }
        }
        throw new ArgumentException(field);
    }
}
