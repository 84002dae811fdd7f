/*
 * Exercises puzzle and room-object components. Each test loads a prepared room from the Puzzles
 * folder into the main root, clicks or taps its children, and checks active flags, colliders,
 * sprites, texts, steps and PlayerPrefs. All helpers read from one room Transform. After Reload
 * clears the main roots, a test loads the room again to see what came back from saved data. Tools
 * are created with UIManager.InitTool and selected by tapping their slot under toolRoot before
 * clicking the object that uses them.
 */
using System;
using System.Linq;
using GameContent;
using GameFrame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 26-37: puzzles, room objects and dialogue placed in test rooms (Rooms/Puzzles) of the game scene.</summary>
public class PuzzleTests {
    /// <summary>Loads a room into mainRoot as GameSave does; set changes it as a designer would, before it starts.</summary>
    static Transform Room(string name, Action<Transform> set = null) {
        var room = GameController.LoadMain("Puzzles", name).transform;
        set?.Invoke(room);
        // One tick lets the room's components start after any set callback has run; Reload relies
        // on the same tick after CleanMains.
        Engine.Tick();
        return room;
    }
    static GameObject At(Transform room, string path) => room.Find(path).gameObject;
    static bool On(Transform room, string path) => At(room, path).activeSelf;
    /// <summary>
    /// Joins the Text of several children in the order given, so Txt(room, "W1", "W2") reads "BA"
    /// when W1 shows B and W2 shows A.
    /// </summary>
    static string Txt(Transform room, params string[] paths) => string.Concat(paths.Select(p => room.Find(p).GetComponent<Text>().text));
    /// <summary>
    /// World objects are clicked through Game.Click, while UI elements such as Clear, the digit
    /// keys and the word keys use Game.Tap.
    /// </summary>
    static void Click(Transform room, params string[] paths) { foreach (var p in paths) Game.Click(At(room, p)); }
    /// <summary>
    /// Clears every loaded main room, so the next Room call builds the room anew and anything shown
    /// then comes from saved state.
    /// </summary>
    static void Reload() { GameController.CleanMains(); Engine.Tick(); }
    static Transform Slot(string tool) => UIManager.instance.toolRoot.Find(tool);
    static bool Collides(Transform room, string path) => room.Find(path).GetComponent<Collider2D>().enabled;
    /// <summary>
    /// Transform.Find also returns inactive children, so a null result means no mask is left under
    /// totalPanel.
    /// </summary>
    static Transform Mask() => UIManager.instance.totalPanel.Find("DialogueMask(Clone)");

    [Fact]
    public void ASolveShowsHidesSavesUsesUpToolsAndIsAppliedAgainOnReload() {
        Game.Start(2);
        UIManager.InitTool("Key", 2);
        GameSave.instance.SaveTools();
        Engine.Run(0.2f);
        bool acted = false;
        var room = Room("Solve", r => r.GetComponentInChildren<Put>().action = () => acted = true);
        Click(room, "Lever");
        Assert.Contains(SoundsManager.instance.GetComponent<AudioSource>().played, p => p.clip?.name == "Clank");
        // Key was created with 2 uses, yet its slot is gone after one lever click, so the solve
        // removes the tool entirely.
        Assert.True(Steps.CheckStep("Lever") && acted && Slot("Key") == null);
        Assert.Equal((Vector3.one, 6, -6), (room.Find("Door").localScale, PlayerPrefs.GetInt("Far"), PlayerPrefs.GetInt("Near")));
        // The for header reloads after each pass. The first pass checks the live room and the
        // second a room rebuilt from saved data, so Door, Wall, Gem and Lamp must come back in the
        // same states.
        for (int load = 0; load < 2; load++, Reload(), room = Room("Solve"))
            Assert.Equal(new[] { true, false, true, false }, new[] { "Door", "Wall", "Box/Gem", "Lamp" }.Select(p => On(room, p)));
        // The last increment reloads once more before the condition fails, so this collider check
        // runs on a third freshly loaded room.
        Assert.False(Collides(room, "Lever"));
        // Reloading the scene also reloads the tools saved earlier, and the missing Key slot shows
        // that the solve's tool use was saved.
        Game.Load(2);
        Assert.Null(Slot("Key"));
    }

    [Fact]
    public void TurningARowAndAColumnSolvesTheLetterPanel() {
        Game.Start(2);
        var room = Room("Turn");
        Click(room, "U1");
        // After one click on U1 the sprite names, read in order, give the grid. Turned stays unset
        // until L1 also turns.
        Assert.Equal("MKIJOEDAB", string.Concat(room.GetComponent<A2panelTurn>().imas.Select(i => i.sprite.name)));
        Assert.False(Steps.CheckStep("Turned"));
        Click(room, "L1");
        Assert.True(Steps.CheckStep("Turned"));
    }

    [Fact]
    public void TwoTapsSwapPiecesUntilTheOrderSolvesAndLocks() {
        Game.Start(2);
        var room = Room("Swap");
        var p0 = room.Find("P0").GetComponent<SpriteRenderer>();
        Click(room, "P0", "P0");
        Assert.Equal(Color.white, p0.color);
        // Clicking P0 twice selected and released it, leaving it white. Clicking P0 then P2 leaves
        // P0 red, so the selection is still held when P1 is clicked.
        Click(room, "P0", "P2");
        Assert.Equal((Color.red, 2f), (p0.color, room.Find("P2").position.x));
        // That click moves P0 to x -1 and P1 to x -2, completes the order, and turns off P0's
        // collider.
        Click(room, "P1");
        Assert.Equal((Color.white, -1f, -2f), (p0.color, p0.transform.position.x, room.Find("P1").position.x));
        Assert.True(Steps.CheckStep("Swapped"));
        Assert.False(Collides(room, "P0"));
    }

    [Fact]
    public void KeypadKeysAppendClearEmptiesAndTheLastDigitsSolve() {
        Game.Start(2);
        var room = Room("Keypad");
        // K1 both appends 1 and turns red. Clear is a UI element, so it is tapped.
        Click(room, "K1");
        Assert.Equal(("1", Color.red), (Txt(room, "Shown"), room.Find("K1").GetComponent<SpriteRenderer>().color));
        Game.Tap(At(room, "Clear"));
        Assert.Equal("", Txt(room, "Shown"));
        // After Clear, K1, K2 and K3 leave only the last two digits, 23, in the display, and they
        // match the code, so Opened is set.
        Click(room, "K1", "K2");
        Assert.False(Steps.CheckStep("Opened"));
        Click(room, "K3");
        Assert.Equal("23", Txt(room, "Shown"));
        Assert.True(Steps.CheckStep("Opened"));
        Assert.Equal((false, 5), (Collides(room, "K2"), PlayerPrefs.GetInt("K2")));
    }

    [Fact]
    public void OneTimeKeysTurnOffAndARightCodeBeforeItsStepIsWiped() {
        Game.Start(2);
        var room = Room("Keypad", r => {
            var door = r.GetComponent<InputDoor>();
            (door.canRepeat, door.correctText) = (false, "12");
            door.stepsNeed.Add("Power");
        });
        // K1 and K2 make the right code 12, but Power is missing, so it is wiped. The display ends
        // empty and K1's collider is off, as a key that cannot repeat turns off after use.
        Click(room, "K1", "K2", "K1");
        Assert.Equal(("", false), (Txt(room, "Shown"), Collides(room, "K1")));
        // Once Clear is tapped and Power is added, the same two keys solve.
        Game.Tap(At(room, "Clear"));
        Steps.AddStep("Power");
        Click(room, "K1", "K2");
        Assert.True(Steps.CheckStep("Opened"));
    }

    [Fact]
    public void DigitWheelsRollOnAndTheCheckButtonOpens() {
        Game.Start(2);
        var room = Room("Digits");
        // P1/D1 is tapped once and P2/D2 twice. The four texts read together must give 1212 and P1
        // must sit at y 0, yet Dialed waits for the Check tap.
        foreach (var key in new[] { "P1/D1", "P2/D2", "P2/D2" }) Game.Tap(At(room, key));
        Assert.Equal(("1212", 0f), (Txt(room, "P1/D1", "P1/E1", "P2/D2", "P2/E2"), room.Find("P1").position.y));
        Assert.False(Steps.CheckStep("Dialed"));
        Game.Tap(At(room, "Check"));
        Assert.True(Steps.CheckStep("Dialed"));
        // ClickUI returning false on D1 after the solve shows the wheels no longer take taps.
        Assert.False(Engine.ClickUI(At(room, "P1/D1")));
    }

    [Fact]
    public void WordKeysCycleTheirTextsAndEachChangeIsChecked() {
        Game.Start(2);
        var room = Room("Words");
        Game.Tap(At(room, "W1"));
        Assert.False(Steps.CheckStep("Spelled"));
        // No check button is involved: W1 alone leaves the step unset, and the W2 change itself
        // sets Spelled.
        Game.Tap(At(room, "W2"));
        Assert.Equal("BA", Txt(room, "W1", "W2"));
        Assert.True(Steps.CheckStep("Spelled"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PicturesCycleAndTheFirstCheckCountsDigitsOpen(bool withSwitch) {
        Game.Start(2);
        // With btnSwitch cleared, the picture clicks alone set Pictured. With the switch kept,
        // Pictured waits for SwitchButton.
        var room = Room("Pictures", r => { if (!withSwitch) r.GetComponent<PictureKeyDoor>().btnSwitch = null; });
        Click(room, "P1", "P2", "P2");
        Assert.Equal("MoonStarStar", string.Concat(new[] { "P1", "P2", "P3" }.Select(p => room.Find(p).GetComponent<SpriteRenderer>().sprite.name)));
        Assert.Equal(!withSwitch, Steps.CheckStep("Pictured"));
        if (withSwitch) Click(room, "SwitchButton");
        Assert.True(Steps.CheckStep("Pictured"));
        Assert.False(Collides(room, "P1"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PiecesTurnUntilTheAnglesMatchAndASavedSolveRestoresThem(bool finishCanRotate) {
        Game.Start(2);
        // R2 starts at 269.5 degrees, not a whole multiple of 90. One click on each piece still
        // counts as matching, and the reloaded R2 reads exactly 0.
        var room = Room("Rotate", r => {
            r.GetComponent<RotateKeyDoor>().finishCanRotate = finishCanRotate;
            r.Find("R2").eulerAngles = new Vector3(0, 0, 269.5f);
        });
        Click(room, "R1");
        Assert.Equal(90f, room.Find("R1").eulerAngles.z, 1);
        Assert.False(Steps.CheckStep("Rotated"));
        Click(room, "R2");
        Assert.True(Steps.CheckStep("Rotated"));
        // With finishCanRotate off, the solved puzzle keeps R1 at 90 and the step set. With it on,
        // R1 turns to 180 and the step clears, until three more clicks bring R1 round to 450, that
        // is 90, and solve again.
        Click(room, "R1");
        Assert.Equal(finishCanRotate ? 180f : 90f, room.Find("R1").eulerAngles.z, 1);
        Assert.Equal(!finishCanRotate, Steps.CheckStep("Rotated"));
        Click(room, "R1", "R1", "R1");
        Assert.True(Steps.CheckStep("Rotated"));
        // Either way, the saved solve restores R1 at 90 and R2 at 0 on the new load.
        Reload();
        room = Room("Rotate");
        Assert.Equal((90f, 0f), (room.Find("R1").eulerAngles.z, room.Find("R2").eulerAngles.z));
    }

    [Fact]
    public void PuttingTheRightToolShowsAndHidesInTwoWavesThenSolvesAndClosesTheView() {
        Game.Start(2);
        UIManager.InitTool("Key", 1);
        // Door carries ClickToLoadScene, so clicking it loads the Hang room under secondaryRoot,
        // away from the main rooms.
        var door = Game.Clickable("Door", Vector3.zero);
        var load = door.AddComponent<ClickToLoadScene>();
        (load.folderPath, load.assetName) = ("Puzzles", "Hang");
        Game.Click(door);
        var room = GameController.gameController.secondaryRoot.Find("Hang");
        // Without a selected tool the Hook click shows nothing. After Key is selected, the same
        // click shows Rope1 at once and saves Rope2 as 6 while Rope2 stays hidden.
        Click(room, "Hook");
        Assert.False(On(room, "Rope1"));
        Game.Tap(Slot("Key").gameObject);
        Click(room, "Hook");
        Assert.Equal((true, false, 6), (On(room, "Rope1"), On(room, "Rope2"), PlayerPrefs.GetInt("Rope2")));
        // Rope2 appears by 0.4 s, the second wave. Key is used up by then, but Hung waits until
        // 0.9 s, when secondaryRoot is emptied and Door is active again.
        Engine.Run(0.4f);
        Assert.Equal((true, false, null, false), (On(room, "Rope2"), On(room, "Hole"), Slot("Key"), Steps.CheckStep("Hung")));
        Engine.Run(0.5f);
        Assert.True(Steps.CheckStep("Hung") && door.activeInHierarchy);
        Assert.Equal(0, GameController.gameController.secondaryRoot.childCount);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ShowingTheRoomSolvesItsPuzzlesOnceUnlessSolveNotOnlyOnce(bool again) {
        Game.Start(2);
        // Prize must show on the first load, or on every load when solveNotOnlyOnce is true. Badge
        // shows only on the first load in both cases.
        for (int load = 0; load < 2; load++, Reload()) {
            var room = Room("OnShow", r => r.GetComponentInChildren<PuzzleSolvedOnceShow>().solveNotOnlyOnce = again);
            Assert.Equal((load == 0 || again, load == 0), (On(room, "Prize"), On(room, "Badge")));
        }
    }

    [Fact]
    public void ObjectsRevealCloseUpsThatHideAndAreDestroyedAgain() {
        Game.Start(2);
        var room = Room("Reveal");
        // Drawer shows Inside at unit scale and adds it to deleteList. Shut inside it hides Inside
        // again.
        Click(room, "Drawer");
        Assert.Equal((true, Vector3.one), (On(room, "Inside"), room.Find("Inside").localScale));
        Assert.Contains(At(room, "Inside"), GameController.gameController.deleteList);
        Click(room, "Inside/Shut");
        Assert.False(On(room, "Inside"));
        // Picture places Zoom at (0, -2, 0) with scale (2, 2, 1) and sets Looked. Tapping Zoom
        // destroys it, so Find returns null.
        Click(room, "Picture");
        Assert.Equal((true, new Vector3(0, -2, 0), new Vector3(2, 2, 1), true), (On(room, "Zoom"), room.Find("Zoom").localPosition, room.Find("Zoom").localScale, Steps.CheckStep("Looked")));
        Game.Tap(At(room, "Zoom"));
        Assert.Null(room.Find("Zoom"));
    }

    [Fact]
    public void RevealsWaitForTheirStepsAndTheirTool() {
        Game.Start(2);
        UIManager.InitTool("Key", 1);
        // The ClickScaleOnMain gets both a tool and a step, while the ClickToScale gets only the
        // step.
        var room = Room("Reveal", r => {
            var picture = r.GetComponentInChildren<ClickScaleOnMain>();
            picture.toolName.Add("Key");
            picture.stepsNeed.Add("Lit");
            r.GetComponentInChildren<ClickToScale>().stepNeed.Add("Lit");
        });
        // These clicks come before Lit, and the Picture click after Lit has no tool selected. So
        // neither close-up opens.
        Click(room, "Drawer", "Picture");
        Steps.AddStep("Lit");
        Click(room, "Picture");
        Assert.False(On(room, "Inside") || On(room, "Zoom"));
        // Key was created with one use and is gone after the two clicks that open both close-ups.
        Game.Tap(Slot("Key").gameObject);
        Click(room, "Picture", "Drawer");
        Assert.True(On(room, "Zoom") && On(room, "Inside") && Slot("Key") == null);
    }

    [Fact]
    public void ADraggedObjectAndItsFollowerTrackThePointerUntilRelease() {
        Game.Start(2);
        var box = Game.Clickable("Box", new Vector3(1, 1, 0));
        var shadow = new GameObject("Shadow").transform;
        shadow.position = new Vector3(0, 0, 5);
        box.AddComponent<DragToFollow>().followTar = shadow;
        Engine.Tick();
        // The first press lands on the box at (1, 1) and is held. The second moves the pointer to
        // (-2, 0.5) and releases. The third press at (3, 3) does not move the box from (-2, 0.5).
        // The follower copies the box's x and y but keeps its own z of 5.
        foreach (var (x, y, hold) in new[] { (1f, 1f, true), (-2f, 0.5f, false), (3f, 3f, true) }) {
            Engine.PointerDown(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
            Engine.Tick();
            if (hold) continue;
            Engine.PointerUp();
            Engine.Tick();
        }
        Engine.PointerUp();
        Engine.Tick();
        Assert.Equal((new Vector3(-2, 0.5f, 5), new Vector3(-2, 0.5f, 5)), (box.transform.position, shadow.position));
    }

    [Theory]
    [InlineData(SystemLanguage.English, "Where are we?", "We have to find a way out.")]
    [InlineData(SystemLanguage.Japanese, "ここはどこ？", "なんとか外に出なきゃ。")]
    public void ADialogueTypesItsLinesAndAtTheEndOpensClosesAndSavesOnce(SystemLanguage language, string first, string second) {
        Game.Start(2, language);
        var room = Room("Talk");
        // After 0.7 s the text is only a proper prefix of the first line, since StartsWith takes
        // the expected start first. The first tap then completes the line rather than moving on.
        Click(room, "Girl");
        Engine.Run(0.7f);
        var mask = Mask().gameObject;
        var text = mask.transform.Find("ContentMask/Content").GetComponent<Text>();
        Assert.StartsWith(text.text, first);
        Assert.NotEqual(first, text.text);
        // The second tap moves on, 0.4 s types part of the second line, and the third tap
        // completes it.
        Game.Tap(mask);
        Assert.Equal(first, text.text);
        Game.Tap(mask);
        Engine.Run(0.4f);
        Game.Tap(mask);
        Assert.Equal(second, text.text);
        // Tapping the finished last line closes the mask and runs the end actions: Door shown,
        // Wall destroyed, and both saved as 6 and -6. Clicking Girl again opens nothing.
        Game.Tap(mask);
        Assert.Equal((true, null, 6, -6), (On(room, "Door"), room.Find("Wall"), PlayerPrefs.GetInt("Door"), PlayerPrefs.GetInt("Wall")));
        Assert.Null(Mask());
        Click(room, "Girl");
        Engine.Run(0.1f);
        Assert.Null(Mask());
    }

    [Fact]
    public void ADialogueNeedingAToolStartsOnlyWithItAndTakesOneUse() {
        Game.Start(2);
        UIManager.InitTool("Key", 2);
        var room = Room("Talk", r => r.GetComponentInChildren<ClickToShowDialogue>().usingNames.Add("Key"));
        // Key has 2 uses. Without selecting it the click starts nothing; once it is selected, the
        // dialogue opens and the count drops to 1.
        Click(room, "Girl");
        Assert.Null(Mask());
        Game.Tap(Slot("Key").gameObject);
        Click(room, "Girl");
        Assert.Equal((true, 1), (Mask() != null, Slot("Key").GetComponent<ClickOnTools>().useTimes));
        // After Game.Load, selecting Key and clicking Girl opens no dialogue and spends no use.
        Game.Load(2);
        room = Room("Talk", r => r.GetComponentInChildren<ClickToShowDialogue>().usingNames.Add("Key"));
        Game.Tap(Slot("Key").gameObject);
        Click(room, "Girl");
        Assert.Equal((null, 1), (Mask(), Slot("Key").GetComponent<ClickOnTools>().useTimes));
    }
}
