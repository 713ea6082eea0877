// The host's part of the game (what Unity does): registers the scene builders, builds the start object
// and the prefabs with the fields that the editor's files would hold, runs frames and leaves the log on
// standard output. The builders hold no game logic.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SolneDex;
using SolneDex.Bubble;

public static partial class Program
{
    static Transform s_prefabs;

    public static void Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
        Engine.Reset();

        // Prefabs are kept under an inactive holder, as a prefab asset lies outside the scene.
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(holder);
        s_prefabs = holder.transform;

        SceneManager.RegisterScene("MainMenu", () => MainCamera());
        SceneManager.RegisterScene("Level", BuildLevel);
        SceneManager.RegisterScene("GamePlay", () => { BuildGamePlay(); BuildSpecials(); });

        GameObject start = new GameObject("GameLauncher");
        start.SetActive(false);
        BuildAudio(start.transform);
        Set(start.AddComponent<LoadingSceneService>(), "_loadingUIPrefab", LoadingUIPrefab());
        start.AddComponent<GameLauncher>();
        start.SetActive(true);

        Engine.Frames(frames);
        // Closing the game: the quit message, and the prefs are written.
        Engine.ApplicationQuit();
        Console.Out.WriteLine("Ran " + frames + " frames; scene " + SceneManager.GetActiveScene().name + ".");
    }

    static Camera MainCamera()
    {
        GameObject go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 0, -10);
        Camera camera = go.AddComponent<Camera>();
        go.AddComponent<CameraResize>().mCamera = camera;
        return camera;
    }

    // Fabric's audio tree: the music switch and the two sound groups that AudioManager looks up.
    static void BuildAudio(Transform parent)
    {
        GameObject fabric = Child("FabricManager", parent);
        fabric.AddComponent<Fabric.FabricManager>();
        GameObject audio = Child("Audio", fabric.transform);
        GameObject music = Child("Music", audio.transform);
        music.AddComponent<Fabric.SwitchComponent>().eventName = "Music";
        Child("Music_Level", music.transform).AddComponent<Fabric.FabricComponentBase>();
        Child("Music_GamePlay", music.transform).AddComponent<Fabric.FabricComponentBase>();
        Child("PlaySceneSfx", audio.transform).AddComponent<Fabric.GroupComponent>();
        Child("DialogSfx", audio.transform).AddComponent<Fabric.GroupComponent>();
        Child("MainAudioListener", parent).AddComponent<MainAudioListener>();
    }

    static T Prefab<T>() where T : Component
    {
        return Child(typeof(T).Name, s_prefabs).AddComponent<T>();
    }

    static GameObject LoadingUIPrefab()
    {
        GameObject ui = Child("LoadingUI", s_prefabs);
        Image spinner = Child("Spinner", ui.transform).AddComponent<Image>();
        Set(ui.AddComponent<SimpleLoadingProgress>(), "_loadingImage", spinner);
        return ui;
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    static void Set(object target, string field, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) { f.SetValue(target, value); return; }
        }
        throw new ArgumentException(field);
    }
}
