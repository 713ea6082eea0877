// The host's part of the game (what Unity does): registers the scene builders, builds the start object
// and the prefabs with the fields that the editor's files would hold, runs frames and leaves the log on
// standard output. The builders hold no game logic.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SolneDex;
using SolneDex.Bubble;

public static partial class Program
{
    public static void Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
        Engine.Reset();

        RegisterScenes();

        GameObject start = new GameObject("GameLauncher");
        start.SetActive(false);
        BuildAudio(start.transform);
        Child("MainAudioListener", start.transform).AddComponent<MainAudioListener>();
        Set(start.AddComponent<LoadingSceneService>(), "_loadingUIPrefab", LoadingUIPrefab());
        start.AddComponent<GameLauncher>();
        start.SetActive(true);

        Engine.Frames(frames);
        // Closing the game: the quit message, and the prefs are written.
        Engine.ApplicationQuit();
        Console.Out.WriteLine("Ran " + frames + " frames; scene " + SceneManager.GetActiveScene().name + ".");
    }

    static GameObject LoadingUIPrefab()
    {
        GameObject ui = Child("LoadingUI", s_prefabs);
        Image spinner = Child("Spinner", ui.transform).AddComponent<Image>();
        Set(ui.AddComponent<SimpleLoadingProgress>(), "_loadingImage", spinner);
        return ui;
    }
}
