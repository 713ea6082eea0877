// The scenes as the host registers them, and the small pieces that its builders share: the prefab holder, the
// main camera, children and serialized fields set as the editor's files would. No game logic.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using SolneDex.Bubble;

public static partial class Program
{
    static Transform s_prefabs;

    // Registers the builders of the scenes that the game loads by name.
    internal static void RegisterScenes()
    {
        // Prefabs are kept under an inactive holder, as a prefab asset lies outside the scene.
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(holder);
        s_prefabs = holder.transform;

        SceneManager.RegisterScene("MainMenu", () => MainCamera());
        SceneManager.RegisterScene("Level", BuildLevel);
        SceneManager.RegisterScene("GamePlay", () => { BuildGamePlay(); BuildSpecials(); });
    }

    // Fabric's audio tree: the music switch and the two sound groups that AudioManager looks up.
    internal static Fabric.SwitchComponent BuildAudio(Transform parent)
    {
        GameObject fabric = Child("FabricManager", parent);
        fabric.AddComponent<Fabric.FabricManager>();
        GameObject audio = Child("Audio", fabric.transform);
        Fabric.SwitchComponent music = Child("Music", audio.transform).AddComponent<Fabric.SwitchComponent>();
        music.eventName = "Music";
        Child("Music_Level", music.transform).AddComponent<Fabric.FabricComponentBase>();
        Child("Music_GamePlay", music.transform).AddComponent<Fabric.FabricComponentBase>();
        Child("PlaySceneSfx", audio.transform).AddComponent<Fabric.GroupComponent>();
        Child("DialogSfx", audio.transform).AddComponent<Fabric.GroupComponent>();
        return music;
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

    static T Prefab<T>() where T : Component
    {
        return Child(typeof(T).Name, s_prefabs).AddComponent<T>();
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    internal static void Set(object target, string field, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) { f.SetValue(target, value); return; }
        }
        throw new ArgumentException(field);
    }

    internal static object Get(object target, string field)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) return f.GetValue(target);
        }
        throw new ArgumentException(field);
    }
}
