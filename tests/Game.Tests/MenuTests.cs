/*
 * Checks the menu scene by tapping its buttons, then reading scene objects, the loaded scene name
 * and PlayerPrefs. The play test follows one timed path. The tap starts the panel animator, and
 * Engine.Run advances time past the intro to the Guochang object, then through the Loading scene
 * to Game. A second play after hasStartGame is saved goes straight to Loading. The clear-data
 * tests open the confirmation panel and check which saved keys survive each of its buttons.
 */
using GameFrame;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1, 3 and 6: play, clear data, about us.</summary>
public class MenuTests {
    [Fact]
    public void FirstPlayRunsTheIntroWhoseEndShowsTheTransitionThatLoadsTheGameAndLaterPlaysLoadAtOnce() {
        Game.Start(0);
        Game.Tap("/Canvas/Panel/MenuP2/PlayButton");
        Assert.True(Game.Find("/Canvas/Panel").GetComponent<Animator>().enabled);
        Assert.Null(GameObject.Find("/Canvas/Panel/MenuP2"));
        Assert.Null(GameObject.Find("/Canvas/Guochang"));
        Assert.Equal("true", PlayerPrefs.GetString("hasStartGame"));

        // Each Run lands inside one stage. At 1.6 s Guochang exists and Panel is gone, but the
        // scene is still MenuScene. After 1 s more the scene is Loading, and 1.1 s after that it
        // is Game.
        Engine.Run(1.6f);
        Assert.NotNull(GameObject.Find("/Canvas/Guochang"));
        Assert.Null(GameObject.Find("/Canvas/Panel"));
        Assert.Equal("MenuScene", SceneManager.loadedScene);
        Engine.Run(1f);
        Assert.Equal("Loading", SceneManager.loadedScene);
        Engine.Run(0.5f);
        Assert.StartsWith("Load", Game.Find("/Canvas/LoadingText").GetComponent<Text>().text);
        Engine.Run(0.6f);
        Assert.Equal("Game", SceneManager.loadedScene);

        // Game.Load keeps PlayerPrefs, so hasStartGame is still true and the play tap goes to
        // Loading at once.
        Game.Load(0);
        Game.Tap("/Canvas/Panel/MenuP2/PlayButton");
        Assert.Equal("Loading", SceneManager.loadedScene);
    }

    [Fact]
    public void ClearDataSpeaksTheLanguageAndYesKeepsOnlyWhatWasBought() {
        Game.Start(0, SystemLanguage.ChineseSimplified);
        PlayerPrefs.SetInt("Counts", 12);
        PlayerPrefs.SetInt("TipsG2", 6);
        // TipsG2 is set in PlayerPrefs and also recorded through SaveBuy, which is what lets the
        // wipe write it back.
        SaveBuy.instance.Save("TipsG2");
        PlayerPrefs.SetString("GameSaveData0", "{}");

        Game.Tap("/Canvas/Panel/MenuP2/ReStartButton");
        Assert.Equal(Language.ClearDate(), Game.Find("/Canvas/Panel/ClearDataPanel(Clone)/ClearText").GetComponent<Text>().text);
        Assert.Equal("好的", Game.Find("/Canvas/Panel/ClearDataPanel(Clone)/YesButton/Text").GetComponent<Text>().text);
        Game.Tap("/Canvas/Panel/ClearDataPanel(Clone)/YesButton");

        Assert.Null(GameObject.Find("/Canvas/Panel/ClearDataPanel(Clone)"));
        Assert.Equal(0, PlayerPrefs.GetInt("Counts"));
        Assert.Equal(6, PlayerPrefs.GetInt("TipsG2"));
        Assert.Equal("", PlayerPrefs.GetString("GameSaveData0"));

        // The record of purchases outlives the wipe: after a restart, a second wipe still writes TipsG2 back.
        Game.Load(0);
        Game.Tap("/Canvas/Panel/MenuP2/ReStartButton");
        Game.Tap("/Canvas/Panel/ClearDataPanel(Clone)/YesButton");
        Assert.Equal(6, PlayerPrefs.GetInt("TipsG2"));
    }

    [Theory]
    [InlineData("NoButton")]
    [InlineData("CloseButton")]
    public void ClearDataNoAndCloseOnlyClose(string button) {
        Game.Start(0);
        PlayerPrefs.SetInt("Counts", 12);
        Game.Tap("/Canvas/Panel/MenuP2/ReStartButton");
        Game.Tap("/Canvas/Panel/ClearDataPanel(Clone)/" + button);
        Assert.Null(GameObject.Find("/Canvas/Panel/ClearDataPanel(Clone)"));
        Assert.Equal(12, PlayerPrefs.GetInt("Counts"));
    }

    [Fact]
    public void AboutUsOpensAndClosesAgain() {
        Game.Start(0);
        Game.Tap("/Canvas/Panel/MenuP2/AboutUsButton");
        Game.Tap("/Canvas/Panel/AboutMePanel(Clone)/CloseButton");
        Assert.Null(GameObject.Find("/Canvas/Panel/AboutMePanel(Clone)"));
    }
}
