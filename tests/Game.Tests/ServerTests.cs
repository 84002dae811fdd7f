/*
 * Runs the menu and game scenes against a local FileServer built from a temporary copy of the
 * shipped server files. Engine.httpServer is set to the server's Url, or to null for no network.
 * Serve copies every file under FileServer.DefaultRoot into a new folder, optionally rewriting or
 * deleting one, and records the folder. Dispose then clears Engine.httpServer and deletes every
 * copy. Load sets the server, loads a scene and runs 0.2 s so requests made at start can finish
 * before the checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameFrame;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Jobs 2, 5, 7, 8, 25: update check, links, new games list, online switch, offline prompt.</summary>
public class ServerTests : IDisposable {
    /// <summary>
    /// Holds every root Serve created in this test; Dispose deletes each one recursively.
    /// </summary>
    readonly List<string> folders = new List<string>();

    /// <summary>The server stand-in on the shipped files, with one file rewritten (or removed when text is null).</summary>
    FileServer Serve(string file = null, string text = null) {
        // A new Guid in the name gives each Serve call its own folder, even within one test.
        string root = Path.Combine(Path.GetTempPath(), "escape-room-www-" + Guid.NewGuid().ToString("N"));
        folders.Add(root);
        foreach (string f in Directory.GetFiles(FileServer.DefaultRoot, "*", SearchOption.AllDirectories)) {
            string to = Path.Combine(root, Path.GetRelativePath(FileServer.DefaultRoot, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        if (file != null) {
            // With text null the file is deleted, so the server can no longer return it.
            if (text == null) File.Delete(Path.Combine(root, file));
            else File.WriteAllText(Path.Combine(root, file), text);
        }
        return new FileServer(root);
    }

    public void Dispose() {
        Engine.httpServer = null;
        foreach (string f in folders) Directory.Delete(f, true);
    }

    /// <summary>Loads the scene with the given server (null = no network) and lets its requests finish.</summary>
    static void Load(int scene, FileServer server) {
        Engine.httpServer = server?.Url;
        Game.Load(scene);
        Engine.Run(0.2f);
    }

    /// <summary>
    /// Reads only log text written after mark, so URL opens from earlier steps are left out. Lines
    /// are trimmed and kept if they begin with OpenURL.
    /// </summary>
    static string[] Opened(int mark) => Game.Logged()[mark..].Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("OpenURL ")).ToArray();

    [Fact]
    public void UpdateCheckOpensThePanelOnlyForAHigherVersion() {
        Game.Start(0);
        // Without a server no panel opens. The shipped files open it and set Menu.address.
        // Rewriting 101.txt to begin with 1 keeps it closed.
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("/Canvas/Panel/upDataPanel(Clone)"));
        using (var server = Serve()) Load(0, server);
        Assert.NotNull(GameObject.Find("/Canvas/Panel/upDataPanel(Clone)"));
        Assert.Equal("https://example.com/escape-room/download", Menu.address);
        using (var server = Serve("android_updata/101.txt", "1\nhttps://example.com/escape-room/download\n")) Load(0, server);
        Assert.Null(GameObject.Find("/Canvas/Panel/upDataPanel(Clone)"));
    }

    [Fact]
    public void RateAndMoreGamesOpenTheGameInformationAddresses() {
        Game.Start(0);
        int mark = Game.Logged().Length;
        Game.Tap("/Canvas/Panel/MenuP2/ZanButton");
        Game.Tap("/Canvas/Panel/MenuP2/MoreGameButton");
        // The game scene's MoreGameButton opens the same address as the menu's.
        Game.Load(2);
        Game.Tap("/Canvas/TotalPanel/Options/MoreGameButton");
        Assert.Equal(new[] {
            "OpenURL https://store.example/apps/escape-room/reviews",
            "OpenURL https://store.example/developers/escape-room-studio",
            "OpenURL https://store.example/developers/escape-room-studio" }, Opened(mark));
    }

    [Fact]
    public void NewGamesListLeavesOutThisGameAndKeepsEachPictureWithItsLink() {
        // These fields are static, so they are reset to keep a fetch from an earlier test from
        // leaving the list already loaded.
        GetMoreGameInfo.urls = null;
        GetMoreGameInfo.requestFinish = false;
        Game.Start(0);
        Game.Tap("/Canvas/Panel/MenuP2/NewGamesButton");
        Assert.Null(GameObject.Find("/Canvas/Panel/MoreGamePanel(Clone)"));

        // B.PNG is removed. The list still has two items: the first has no sprite, and the second
        // has its 8 pixel wide picture. Tapping them opens gameB then gameC, so the gap does not
        // move pictures onto other links.
        using var server = Serve("Android_google_1/B.PNG");
        Engine.httpServer = server.Url;
        Game.Tap("/Canvas/Panel/MenuP2/NewGamesButton");
        var items = Game.Find("/Canvas/Panel/MoreGamePanel(Clone)/Content").transform.Cast<Transform>().ToArray();
        Assert.Equal(2, items.Length);
        Assert.Null(items[0].GetComponent<Image>().sprite);
        Assert.Equal(8, items[1].GetComponent<Image>().sprite.texture.width);
        int mark = Game.Logged().Length;
        foreach (var item in items) Game.Tap(item.gameObject);
        Assert.Equal(new[] { "OpenURL https://example.com/games/gameB", "OpenURL https://example.com/games/gameC" }, Opened(mark));
    }

    [Fact]
    public void OnlineSwitchNeedsStateAndCommentOneAndTurnsTheGoldButtonToTheAdPanel() {
        // switchOpen is static, so finally resets it even when an assertion fails.
        try {
            GameInformation.switchOpen = false;
            Game.Start(2);
            // With no network the gold button opens the shop.
            Assert.Equal("ShopPanel(Clone)", TapGoldAfterFetch(null).name);

            using (var server = Serve()) {
                var panel = TapGoldAfterFetch(server);
                Assert.Equal("UnityADPanel(Clone)", panel.name);
                Assert.Equal(Language.YouQingTiShi(), panel.Find("Head").GetComponent<Text>().text);
                Assert.Equal(Language.ADMaiGuangGaoBa(), panel.Find("Text").GetComponent<Text>().text);
                // PurchaseButton destroys the ad panel and opens one pay panel. A second gold tap
                // opens the ad panel again, and its CloseButton leaves shopRoot empty.
                Game.Tap(panel.Find("PurchaseButton").gameObject);
                Assert.True(panel == null);
                Assert.Equal(1, Game.Count<WX_ZFB_payPanel>());
                Game.Tap("/Canvas/TotalPanel/Options/GoldCreateButton");
                Game.Tap(UIManager.instance.shopRoot.Find("UnityADPanel(Clone)/CloseButton").gameObject);
                Assert.Equal(0, UIManager.instance.shopRoot.childCount);
            }

            // State 1 with comment 0 keeps the shop, so comment must also be 1 for the ad panel.
            using (var server = Serve("getgameinfo.php", "{\"state\":1,\"comment\":0}"))
                Assert.Equal("ShopPanel(Clone)", TapGoldAfterFetch(server).name);
        } finally {
            GameInformation.switchOpen = false;
        }
    }

    /// <summary>A fresh GameInformation fetches the switch as the game scene loads; then the gold button is tapped.</summary>
    static Transform TapGoldAfterFetch(FileServer server) {
        // Destroying the current GameInformation and ticking lets the scene load create a new one,
        // which fetches the switch from the given server.
        Object.Destroy(GameInformation.gameInformation.gameObject);
        Engine.Tick();
        Load(2, server);
        Game.Tap("/Canvas/TotalPanel/Options/GoldCreateButton");
        var ui = UIManager.instance;
        // Single needs exactly one panel across shopRoot and tipsRoot, and fails if the tap opened
        // none or more than one.
        return ui.shopRoot.Cast<Transform>().Concat(ui.tipsRoot.Cast<Transform>()).Single();
    }

    [Fact]
    public void OfflinePromptOpensOnlyForChineseWithoutNetwork() {
        // Game.Start runs without a server, so the Chinese prompt opens.
        Game.Start(2, SystemLanguage.ChineseSimplified);
        var prompt = Game.Find("/Canvas/TotalPanel/NetWorkRequest(Clone)");
        Game.Tap(prompt.transform.Find("CloseButton").gameObject);
        // Unity overloads ==, so this is true once the prompt object has been destroyed.
        Assert.True(prompt == null);

        using (var server = Serve()) Load(2, server);
        Assert.Null(GameObject.Find("/Canvas/TotalPanel/NetWorkRequest(Clone)"));

        Game.Start(2, SystemLanguage.Japanese);
        Assert.Null(GameObject.Find("/Canvas/TotalPanel/NetWorkRequest(Clone)"));
    }
}
