using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using GameFrame;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the engine's part for the tests, as the example does: the same scenes, frames and input.</summary>
static class Game {
    public static readonly StringWriter log = new StringWriter();

    [ModuleInitializer]
    internal static void Settings() {
        string prefs = Path.Combine(Path.GetTempPath(), "escape-room-tests-" + Environment.ProcessId + ".json");
        File.Delete(prefs);
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
    }

    static Game() {
        Engine.log = log;
        Engine.resourceFolders.Add(Path.Combine(AppContext.BaseDirectory, "Rooms"));
        foreach (string scene in new[] { "MenuScene", "Loading", "Game" })
            SceneManager.RegisterScene(scene, Path.Combine(AppContext.BaseDirectory, "Scenes", scene + ".scene"));
    }

    /// <summary>A new player: nothing saved, no steps, English, no network; then the scene is loaded and started.</summary>
    public static void Start(int scene, SystemLanguage language = SystemLanguage.English) {
        Engine.httpServer = null;
        Application.systemLanguage = Language.sl = language;
        PlayerPrefs.DeleteAll();
        Steps.ClearSteps();
        Load(scene);
    }

    public static void Load(int scene) {
        SceneManager.LoadScene(scene);
        Engine.Tick();
        Engine.Tick();
    }

    public static GameObject Find(string path) => GameObject.Find(path) ?? throw new ArgumentException("no active object " + path);

    /// <summary>A tap on a UI object, then a moment for its tweens.</summary>
    public static void Tap(string path) => Tap(Find(path));
    public static void Tap(GameObject go) {
        Assert.True(Engine.ClickUI(go), "nothing took the tap on " + go.name);
        Engine.Run(0.5f);
    }

    /// <summary>Press and release on a scene object through the camera and GameController, then past the input lock.</summary>
    public static void Click(GameObject go) {
        Engine.ClickWorld(go.transform.position);
        Engine.Run(0.5f);
    }

    /// <summary>A clickable object in the current room (under mainRoot).</summary>
    public static GameObject Clickable(string name, Vector3 position, Transform parent = null) {
        var go = new GameObject(name) { layer = LayerMask.NameToLayer("Clickable") };
        go.transform.SetParent(parent ?? GameController.gameController.mainRoot, false);
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    public static string Logged() => log.ToString();
    public static int Count<T>() where T : Component => Engine.rootObjects.Sum(r => r.GetComponentsInChildren<T>(true).Length);
}
