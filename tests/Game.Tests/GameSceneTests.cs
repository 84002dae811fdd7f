/*
 * Plays the game scene through the Game helper and the engine's input calls to check resuming from
 * saved data, routing presses to IClickable components, room changes and views, the tool slots and
 * the options bar. Most tests start a new player in scene 2, then load the Hall test room or build
 * objects with Game.Clickable. Saved state is checked through PlayerPrefs: per-object integers,
 * SaveScene and the GameSaveData0 JSON.
 */
using System.Collections.Generic;
using System.Linq;
using GameFrame;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 10-18: resume, click routing, rooms, tools and the options bar in the game scene.</summary>
public class GameSceneTests {
    class Recorder : MonoBehaviour, IClickable {
        public List<string> calls = new List<string>();
        public void PressDown(Vector3 p) => calls.Add("down");
        public void Pressing(Vector3 p) => calls.Add("pressing");
        public void PressUp(Vector3 p) => calls.Add("up");
    }

    static Transform Slot(int i) => UIManager.instance.toolRoot.GetChild(i);
    /// <summary>
    /// The current room is the first child of mainRoot; Slot gives the tool slot at an index under
    /// toolRoot.
    /// </summary>
    static Transform MainRoom => GameController.gameController.mainRoot.GetChild(0);

    static void LoadHall() {
        // Clears the loaded room before loading Hall of the Test set, then one frame for its
        // components to start.
        GameController.CleanMains();
        GameController.LoadMain("Test", "Hall");
        Engine.Tick();
    }

    [Fact]
    public void ANewGameLoadsK2AndAResumedOneGetsItsStepsToolsRoomAndStates() {
        Game.Start(2);
        Assert.Equal("K2", MainRoom.name);
        LoadHall();
        Game.Click(MainRoom.Find("Key").gameObject);
        // Values read back on the reload: Door at -6 comes back hidden, Lamp at 6 shown, and Box
        // at 5 with its collider off, as the checks below expect.
        PlayerPrefs.SetInt("Lamp", 6);
        PlayerPrefs.SetInt("Box", 5);
        PlayerPrefs.SetInt("Door", -6);
        Engine.Run(0.2f);

        // Steps are cleared by hand so the Key step after the reload can only come from the saved
        // game.
        Steps.ClearSteps();
        Game.Load(2);
        Assert.Equal("Hall", MainRoom.name);
        Assert.True(Steps.CheckStep("Key"));
        Assert.Equal("Key", Slot(0).name);
        Assert.Equal(1, Slot(0).GetComponent<ClickOnTools>().useTimes);
        Assert.Equal("Key", Slot(0).GetComponent<ClickOnTools>().readName);
        Assert.False(MainRoom.Find("Key").gameObject.activeSelf);
        Assert.False(MainRoom.Find("Door").gameObject.activeSelf);
        Assert.True(MainRoom.Find("Lamp").gameObject.activeSelf);
        Assert.False(MainRoom.Find("Box").GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void PressHoldAndReleaseReachEveryClickableThenInputLocks() {
        Game.Start(2);
        var lever = Game.Clickable("Lever", new Vector3(1, 1, 0));
        var first = lever.AddComponent<Recorder>();
        var second = lever.AddComponent<Recorder>();
        var plain = Game.Clickable("Plain", new Vector3(-1, 1, 0));
        plain.layer = 0;
        var ignored = plain.AddComponent<Recorder>();

        // Press on the lever's screen point: the first frame gives PressDown, the second Pressing,
        // and the frame after release PressUp, to both Recorders.
        Engine.PointerDown(Camera.main.WorldToScreenPoint(lever.transform.position));
        Engine.Tick(); Engine.Tick();
        Engine.PointerUp();
        Engine.Tick();
        Assert.Equal(new[] { "down", "pressing", "up" }, first.calls);
        Assert.Equal(first.calls, second.calls);

        // Straight after a release input is locked, so this click adds nothing; after 0.2 seconds
        // a full click adds down and up, 3 + 2 = 5.
        Engine.ClickWorld(lever.transform.position);
        Assert.Equal(3, first.calls.Count);
        Engine.Run(0.2f);
        Game.Click(lever);
        Assert.Equal(5, first.calls.Count);

        GameController.SetBussy();
        Game.Click(lever);
        Assert.Equal(5, first.calls.Count);
        GameController.SetFree();
        // Plain sits on layer 0, not Clickable, so its Recorder is never reached.
        Game.Click(plain);
        Assert.Empty(ignored.calls);
    }

    [Fact]
    public void ScaleToBigAndToSmallPopAPanelWhileInputWaits() {
        Game.Start(2);
        var panel = new GameObject("Panel");
        // ScaleToBig holds input until its tween ends at scale one within 0.45 seconds;
        // ScaleToSmall with true then destroys the panel, which the Unity null test sees.
        GameController.gameController.ScaleToBig(panel.transform);
        Assert.False(GameController.gameController.isFree);
        Engine.Run(0.45f);
        Assert.Equal(Vector3.one, panel.transform.localScale);
        Assert.True(GameController.gameController.isFree);
        GameController.gameController.ScaleToSmall(panel.transform, true);
        Engine.Run(0.45f);
        Assert.True(panel == null);
        Assert.True(GameController.gameController.isFree);
    }

    [Fact]
    public void DoorsNeedTheirStepsViewsHideTheRoomAndBackClosesRevealsFirst() {
        Game.Start(2);
        LoadHall();
        // Without the Key step the door does nothing; with it Study loads, the StudyOpen step is
        // added and Test/Study is saved as SaveScene.
        Game.Click(MainRoom.Find("StudyDoor").gameObject);
        Assert.Equal("Hall", MainRoom.name);
        Steps.AddStep("Key");
        Game.Click(MainRoom.Find("StudyDoor").gameObject);
        Assert.Equal("Study", MainRoom.name);
        Assert.True(Steps.CheckStep("StudyOpen"));
        Assert.Equal("Test/Study", PlayerPrefs.GetString("SaveScene"));

        LoadHall();
        Game.Click(MainRoom.Find("DrawerView").gameObject);
        var drawer = GameController.gameController.secondaryRoot.Find("Drawer");
        Assert.False(GameController.gameController.mainRoot.gameObject.activeSelf);
        Game.Click(drawer.Find("Lid").gameObject);
        Assert.True(drawer.Find("Note").gameObject.activeSelf);

        // The first back tap hides what the view revealed and keeps the view; the second destroys
        // it, shows mainRoot again and hides the back button.
        Game.Tap(UIManager.instance.backToMain.gameObject);
        Assert.False(drawer.Find("Note").gameObject.activeSelf);
        Assert.True(drawer != null);
        Game.Tap(UIManager.instance.backToMain.gameObject);
        Assert.True(drawer == null);
        Assert.True(GameController.gameController.mainRoot.gameObject.activeSelf);
        Assert.False(UIManager.instance.backToMain.gameObject.activeSelf);

        // The options bar may have hidden itself by now, so it is opened first when needed.
        if (!UIManager.instance.optionsContent.gameObject.activeSelf) Game.Tap(UIManager.instance.optionButton.gameObject);
        Game.Tap(UIManager.instance.backToMenuButton.gameObject);
        Assert.Equal("MenuScene", SceneManager.loadedScene);
    }

    [Fact]
    public void PickingUpFillsTheFirstEmptySlotAddsItsStepAndSaves() {
        Game.Start(2);
        LoadHall();
        var key = MainRoom.Find("Key").gameObject;
        Game.Click(key);
        Assert.Equal("Key", Slot(0).name);
        Assert.NotNull(Slot(0).Find("ToolPic"));
        Assert.Equal("Key", Slot(0).Find("ToolPic").GetComponent<Image>().sprite.name);
        Assert.True(Steps.CheckStep("Key"));
        Assert.False(key.activeSelf);
        // A picked tool is saved as -6 under its own name and listed in the GameSaveData0 JSON.
        Assert.Equal(-6, PlayerPrefs.GetInt("Key"));
        Assert.Contains("\"Key\"", PlayerPrefs.GetString("GameSaveData0"));

        var coin = Game.Clickable("Coin", Vector3.zero);
        var pick = coin.AddComponent<GameContent.PickUpTool>();
        // AutoPickUp picks the coin with no click, into the next empty slot, within half a second.
        coin.AddComponent<AutoPickUp>().p = pick;
        Engine.Run(0.5f);
        Assert.Equal("Coin", Slot(1).name);
    }

    [Fact]
    public void ChoosingAToolSelectsOneAtATimeShowsItsNameAndASecondTapDeselects() {
        Game.Start(2, SystemLanguage.ChineseSimplified);
        // The same tool twice takes two slots; tapping one then the other leaves only the last
        // tapped selected, with its Chinese name shown.
        UIManager.InitTool("Key", 1);
        UIManager.InitTool("Key", 1);
        Engine.Tick();
        Game.Tap(Slot(1).gameObject);
        Game.Tap(Slot(0).gameObject);
        Assert.Same(Slot(0), UIManager.instance.choosingTool);
        Assert.Same(UIManager.instance.choosingToolSprite, Slot(0).GetComponent<Image>().sprite);
        Assert.NotSame(UIManager.instance.choosingToolSprite, Slot(1).GetComponent<Image>().sprite);
        Assert.Equal("钥匙", UIManager.instance.toolNameShowText.text);

        Game.Tap(Slot(0).gameObject);
        Assert.Null(UIManager.instance.choosingTool);
        Assert.NotSame(UIManager.instance.choosingToolSprite, Slot(0).GetComponent<Image>().sprite);
    }

    [Fact]
    public void UsingAToolFliesACopyCountsDownAndEmptiesTheSlot() {
        Game.Start(2);
        UIManager.InitTool("Key", 2);
        var chest = Game.Clickable("Chest", new Vector3(1, 1, 0));
        var reveal = chest.AddComponent<GameContent.ClickScaleOnMain>();
        reveal.toolName = new List<string> { "Key" };
        reveal.showTar = new GameObject("Open");
        reveal.showTar.SetActive(false);
        Engine.Tick();

        // With no tool chosen the click does not open the chest.
        Game.Click(chest);
        Assert.False(reveal.showTar.activeSelf);
        Game.Tap(Slot(0).gameObject);
        // Using the chosen tool flies a ToolPic copy under totalPanel while the slot's own picture
        // is hidden; half a second later the chest opens and one use is gone.
        Engine.ClickWorld(chest.transform.position);
        Assert.NotNull(UIManager.instance.totalPanel.Find("ToolPic(Clone)"));
        Assert.False(Slot(0).Find("ToolPic").gameObject.activeSelf);
        Engine.Run(0.5f);
        Assert.True(reveal.showTar.activeSelf);
        Assert.Equal(1, Slot(0).GetComponent<ClickOnTools>().useTimes);

        // The last use empties the slot: renamed EmptyTool, no children, and an empty toolsNames
        // list saved.
        Game.Tap(Slot(0).gameObject);
        Game.Click(chest);
        Assert.Equal("EmptyTool", Slot(0).name);
        Assert.Equal(0, Slot(0).childCount);
        Assert.Equal("[]", System.Text.Json.JsonDocument.Parse(PlayerPrefs.GetString("GameSaveData0")).RootElement.GetProperty("toolsNames").ToString());
    }

    [Fact]
    public void ReadingAToolOpensItsPanelOrItsPictureOnPaperAndTheBackgroundClosesIt() {
        Game.Start(2);
        UIManager.InitTool("Key", 1);
        UIManager.InitTool("Letter", 1);
        Engine.Tick();
        // The read button is a ReadTool copy under the slot; it puts a paper named after the tool
        // in usingRoot over the black background.
        Game.Tap(Slot(0).Find("ReadTool(Clone)").gameObject);
        var paper = UIManager.instance.usingRoot.Find("Key");
        Assert.Equal("Key", paper.GetComponent<Image>().sprite.name);
        Assert.True(UIManager.instance.bigBlackBG.activeSelf);
        Game.Tap(UIManager.instance.bigBlackBG);
        Assert.True(paper == null);
        Assert.False(UIManager.instance.bigBlackBG.activeSelf);

        Game.Tap(Slot(1).Find("ReadTool(Clone)").gameObject);
        Assert.Null(UIManager.instance.usingRoot.Find("Letter").GetComponent<Image>().sprite);
    }

    [Fact]
    public void ASixthToolGetsANewSlotBelowTheFifthAndGoesWhenUsedUp() {
        Game.Start(2);
        var root = UIManager.instance.toolRoot;
        // step is the gap between two slots; a sixth slot must keep it, the list grows to 6 × 103
        // = 618 high and the root moves up by one step.
        float top = root.position.y, step = Slot(0).position.y - Slot(1).position.y;
        for (int i = 0; i < 6; i++) UIManager.InitTool("Tool" + i, 1);
        Engine.Run(0.2f);
        Assert.Equal(6, root.childCount);
        Assert.Equal("Tool5", Slot(5).name);
        Assert.Equal(Slot(0).position.y - 5 * step, Slot(5).position.y, 3);
        Assert.Equal(6 * 103, root.GetComponent<RectTransform>().sizeDelta.y);
        Assert.Equal(top + step, root.position.y, 3);

        // Using up the sixth tool removes its slot rather than leaving an empty one.
        Slot(5).GetComponent<ClickOnTools>().DestoryTool();
        Engine.Tick();
        Assert.Equal(5, root.childCount);
    }

    [Fact]
    public void TheOptionsBarHidesAfterThreeSecondsAndTheButtonTogglesIt() {
        Game.Start(2);
        PlayerPrefs.SetInt("Counts", 7);
        var options = UIManager.instance.optionsContent.gameObject;
        Assert.True(options.activeSelf);
        // The bar starts open and is hidden by 3.7 seconds; each tap of the option button then
        // toggles it, and opening shows Counts as X7.
        Engine.Run(3.7f);
        Assert.False(options.activeSelf);
        Game.Tap(UIManager.instance.optionButton.gameObject);
        Engine.Run(0.2f);
        Assert.True(options.activeSelf);
        Assert.Equal("X7", UIManager.instance.goldCountText.GetComponent<Text>().text);
        Assert.True(UIManager.instance.goldCountText.gameObject.activeSelf);
        Game.Tap(UIManager.instance.optionButton.gameObject);
        Engine.Run(0.2f);
        Assert.False(options.activeSelf);
    }
}
