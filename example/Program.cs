// Plays the engine's part: registers the three scenes, starts the game's servers on this machine (unless offline),
// runs the frame loop and takes the player's input as typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program {
    static void Main() {
        // UNITY_OFFLINE=1 starts no server: the game runs as a phone with no network does.
        using var server = Environment.GetEnvironmentVariable("UNITY_OFFLINE") == "1" ? null : new GameServer.FileServer(GameServer.FileServer.DefaultRoot);
        // With UNITY_OFFLINE=1 the server is null, so server?.Url is null, which the engine reads
        // as no network; otherwise every http address the game asks for is sent to this local
        // server's base address.
        Engine.httpServer = server?.Url;
        string scenes = Path.Combine(AppContext.BaseDirectory, "Scenes");
        SceneManager.RegisterScene("MenuScene", Path.Combine(scenes, "MenuScene.scene"));
        SceneManager.RegisterScene("Loading", Path.Combine(scenes, "Loading.scene"));
        SceneManager.RegisterScene("Game", Path.Combine(scenes, "Game.scene"));
        SceneManager.LoadScene(0);
        // At the default step of 1/60 s, half a second is 30 Ticks, so Awake, Start, Update and
        // any pending scene load run before the first prompt.
        Engine.Run(0.5f);
        Console.WriteLine("Commands: tap PATH (a UI object), click PATH (a scene object), wait SECONDS, show, quit");
        for (string line; (line = Console.ReadLine()) != null;) {
            // Only the first space splits, so "tap Canvas/Play Button" gives the command "tap" and
            // the path "Canvas/Play Button", spaces kept.
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0]) {
                case "tap":
                    // ClickUI returns false for a null object too, so a path that finds nothing
                    // also prints this line.
                    if (!Engine.ClickUI(Find(arg))) Console.WriteLine("nothing took the tap on " + arg);
                    Engine.Run(0.5f);
                    break;
                case "click":
                    var go = Find(arg);
                    // ClickWorld presses for one frame and releases on the next, at the object's
                    // position projected through the main camera.
                    if (go == null) Console.WriteLine("no active object " + arg); else Engine.ClickWorld(go.transform.position);
                    Engine.Run(0.5f);
                    break;
                case "wait": Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
                case "show": foreach (var root in Engine.rootObjects.ToList()) Show(root.transform, 0); break;
                case "quit": return;
                case "": break;
                default: Console.WriteLine("unknown command " + words[0]); break;
            }
        }
    }

    /// <summary>
    /// A leading slash makes Unity's GameObject.Find match from a root object: "Canvas/Button" is
    /// looked up as "/Canvas/Button".
    /// </summary>
    static GameObject Find(string path) => GameObject.Find(path.StartsWith("/") ? path : "/" + path);

    static void Show(Transform t, int depth) {
        // An inactive object hides its whole subtree, even children that are active themselves.
        if (!t.gameObject.activeSelf) return;
        var text = t.GetComponent<UnityEngine.UI.Text>();
        var mesh = t.GetComponent<TextMesh>();
        // A UI Text is shown when it is not empty; otherwise a TextMesh is shown, quoted even when
        // empty.
        string shown = text != null && text.text != "" ? "  \"" + text.text + "\"" : mesh != null ? "  \"" + mesh.text + "\"" : "";
        Console.WriteLine(new string(' ', depth * 2) + t.name + shown.Replace("\n", " "));
        foreach (Transform child in t) Show(child, depth + 1);
    }
}
