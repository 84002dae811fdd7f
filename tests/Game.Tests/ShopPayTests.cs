/*
 * Covers purchases from the menu and game scenes through the pay panel, where
 * AndroidJavaObject.SetPaid decides whether the phone reports payment. Pay sets that answer only
 * around one tap and resets it in finally, so later steps start unpaid. The unpaid-then-paid tests
 * instead set it around Engine.SetFocus, where the game checks again when focus returns. Checks
 * read PlayerPrefs flags, the SaveBuy record and panel texts. They also check whether any active
 * root object has DoRotate, the spinner.
 */
using System.Linq;
using GameFrame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 4, 9, 19-24: restore, remove ads, shop, tips viewer, tips with gold, pay, spinner, skip.</summary>
public class ShopPayTests {
    const string TipsButton = "/Canvas/TotalPanel/Options/TipsButton";

    static GameObject PayPanel() => Game.Find("WX_ZFB_payPanel(Clone)");
    static string PayText() => PayPanel().transform.Find("root/tt").GetComponent<Text>().text;

    /// <summary>Taps a pay panel button (WXBtn, ZFBBtn, closeBtn) with the phone answering paid or not.</summary>
    static void Pay(string button, bool paid = false) {
        var tap = PayPanel().transform.Find("root/" + button).gameObject;
        AndroidJavaObject.SetPaid(paid);
        try { Game.Tap(tap); } finally { AndroidJavaObject.SetPaid(false); }
    }

    /// <summary>
    /// Only active root objects count, so a hidden spinner reads as not spinning.
    /// </summary>
    static bool Spinning => Engine.rootObjects.Any(r => r.activeSelf && r.GetComponent<DoRotate>() != null);
    static string TextOf(string path) => Game.Find(path).GetComponent<Text>().text;
    static string BuyText(string button) => Game.Find(button).transform.Find("BuyText").GetComponent<Text>().text;
    /// <summary>
    /// The static Tips fields are set before the scene starts, so the tips panels open for level 1.
    /// </summary>
    static void StartTips() { Tips.level = 1; Tips.activeTipsID = 0; Game.Start(2); }

    [Fact]
    public void RestoreUnlocksWhatWasBoughtAgain() {
        Game.Start(0);
        // The SaveBuy record is written as JSON before the reload. Restore sets the listed ADS and
        // TipsG2 to 6 and leaves the unlisted TipsG1 at 0.
        PlayerPrefs.SetString("SaveBuy", "{\"names\":[\"ADS\",\"TipsG2\"]}");
        Game.Load(0);
        Game.Tap("/Canvas/Panel/MenuP2/RestoreButton");
        Assert.Equal(6, PlayerPrefs.GetInt("ADS"));
        Assert.Equal(6, PlayerPrefs.GetInt("TipsG2"));
        Assert.Equal(0, PlayerPrefs.GetInt("TipsG1"));
    }

    [Fact]
    public void RemoveAdsOpensThePayPanelInTheMenuAndInTheGame() {
        Game.Start(0);
        Game.Tap("/Canvas/Panel/MenuP2/BuyADButton");
        // In the menu the pay panel is placed under /Canvas/Panel; in the game it goes under
        // totalPanel.
        Assert.Same(Game.Find("/Canvas/Panel").transform, PayPanel().transform.parent);
        Assert.Equal("购买信息：去除游戏内广告 6 元", PayText());
        Pay("WXBtn", paid: true);
        Assert.Equal(6, PlayerPrefs.GetInt("ADS"));

        Game.Start(2);
        Game.Tap("/Canvas/TotalPanel/Options/ADButton");
        Assert.Same(UIManager.instance.totalPanel, PayPanel().transform.parent);
        // Closing the pay panel buys nothing. The ad panel's PurchaseButton, tapped after 0.5 s,
        // replaces that panel with the same remove-ads pay panel.
        Pay("closeBtn");
        UIManager.ShowUnityADPanel();
        Engine.Run(0.5f);
        Game.Tap("PurchaseButton");
        Assert.Null(GameObject.Find("UnityADPanel(Clone)"));
        Assert.Equal("购买信息：去除游戏内广告 6 元", PayText());
    }

    [Fact]
    public void ShopShowsPricesAndABoughtPackOpensItsTips() {
        StartTips();
        Game.Tap(TipsButton);
        // Before buying, GetOtherTips shows the purchase text with a price of 6.
        Assert.Equal(Language.GetEachTipsText(), TextOf("UnlockText"));
        Assert.Equal(Language.GetPurchaseText() + "\n18 元", BuyText("GetAllTips"));
        Assert.Equal(Language.GetPurchaseText() + "\n6 元", BuyText("GetOtherTips"));
        Game.Tap("GetOtherTips");
        Assert.Equal("购买信息：第2部分提示 6 元", PayText());
        Pay("ZFBBtn", paid: true);
        Assert.Equal(6, PlayerPrefs.GetInt("TipsG2"));

        // After payment the button shows the check text and opens the pack: the shop closes,
        // Tips.level becomes 2, and the first of 38 pages shows.
        Game.Tap(TipsButton);
        Assert.Equal(Language.GetCheckText(), BuyText("GetOtherTips"));
        Game.Tap("GetOtherTips");
        Assert.Null(GameObject.Find("ShopPanel(Clone)"));
        Assert.Equal(2, Tips.level);
        Assert.Equal("Page 1: Look closely at the painting on the wall.", TextOf("TipsText"));
        Assert.Equal("1/38", TextOf("PageText"));
    }

    [Fact]
    public void TipsViewerPagesCostFiveCoinsAndTooFewOpenTheShop() {
        StartTips();
        // Starting from 10 coins, opening the viewer costs 5, leaving 5.
        PlayerPrefs.SetInt("Counts", 10);
        Game.Tap(TipsButton);
        Game.Tap("ViewTipsWithGold");
        Assert.Equal(5, PlayerPrefs.GetInt("Counts"));
        Assert.Equal("T0", Game.Find("TipsImage").GetComponent<Image>().sprite.name);
        Assert.Equal("Page 1: Look at the cabinet on the left.", TextOf("TipsText"));
        Assert.Equal("1/78", TextOf("PageText"));
        Assert.Null(GameObject.Find("LastButton"));

        // A new page costs 5 more, leaving 0. Going back to page 1 and forward to page 2 again
        // keeps Counts at 0, so pages already seen are free.
        Game.Tap("NextButton");
        Assert.Equal(0, PlayerPrefs.GetInt("Counts"));
        Assert.Equal("Page 2: There is a key in the cabinet.", TextOf("TipsText"));
        Assert.Equal("2/78", TextOf("PageText"));
        Game.Tap("LastButton");
        Assert.Equal("1/78", TextOf("PageText"));
        Game.Tap("NextButton");
        Assert.Equal("2/78", TextOf("PageText"));

        // A third new page with 0 coins closes the viewer, leaves the shop open, and leaves
        // TipsG4T2 at 0.
        Game.Tap("NextButton");
        Assert.Null(GameObject.Find("TipsPanel(Clone)"));
        Game.Find("ShopPanel(Clone)");
        Assert.Equal(0, PlayerPrefs.GetInt("TipsG4T2"));
    }

    [Fact]
    public void TipsWithGoldOpensBoughtPacksPagesElseSaysNotEnough() {
        StartTips();
        PlayerPrefs.SetInt("TipsG2", 6);
        Game.Tap(TipsButton);
        Game.Tap("ViewTipsWithGold");
        // With TipsG2 bought and no coins, the written keys include TipsG4T14 and TipsG4T51 but
        // not 13 or 52. The not-enough text then appears by 0.4 s and is gone by 0.9 s.
        Assert.Equal(new[] { 0, 6, 6, 0 }, new[] { 13, 14, 51, 52 }.Select(i => PlayerPrefs.GetInt("TipsG4T" + i)));
        Assert.Null(GameObject.Find("TipsPanel(Clone)"));
        Engine.Run(0.4f);
        Assert.Equal(Language.GetEachTipsText(), TextOf("NotEnoughText"));
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("NotEnoughText"));

        // Once TipsG1 is bought as well, the viewer opens at page 1 and Counts stays 0, so no
        // coins were spent.
        PlayerPrefs.SetInt("TipsG1", 6);
        Game.Tap("ViewTipsWithGold");
        Assert.Equal("1/78", TextOf("PageText"));
        Assert.Equal(0, PlayerPrefs.GetInt("Counts"));
    }

    [Fact]
    public void PayPanelShowsTheItemAndThePhoneAnswersUnpaidUntilPaid() {
        Game.Start(2);
        Game.Tap(TipsButton);
        Game.Tap("GetFreeTips");
        // An unpaid WXBtn closes the panel and hides the spinner but grants nothing, even when
        // focus returns.
        Assert.Equal("购买信息：20个金币 3 元", PayText());
        Pay("WXBtn");
        Assert.Null(GameObject.Find("WX_ZFB_payPanel(Clone)"));
        Assert.False(Spinning);
        Engine.SetFocus(true);
        Assert.Equal(0, PlayerPrefs.GetInt("Counts"));

        // Only a focus return while the phone reports paid adds the 20 coins.
        AndroidJavaObject.SetPaid(true);
        try { Engine.SetFocus(true); } finally { AndroidJavaObject.SetPaid(false); }
        Assert.Equal(20, PlayerPrefs.GetInt("Counts"));
    }

    [Theory]
    [InlineData("kesulu_tips3", "TipsG3")]
    [InlineData("kesulu_alltips", "TipsG1 TipsG2 TipsG3 TipsG4 TipsG5 TipsG6 AllTipsGet")]
    [InlineData("kesulu_ads", "ADS")]
    [InlineData("cthulhu_tipsbranch", "OtherTips")]
    [InlineData("kesulu_golds20", "", "Counts", 20)]
    [InlineData("kesulu_skip", "", "SkipPuzzleKey", 1)]
    public void EachProductGrantsItsContent(string product, string flags, string count = null, int value = 0) {
        // InitPurchase opens the pay panel for the product id, and 0.5 s passes before the paid
        // tap.
        Game.Start(2);
        PurchaseManager.instance.InitPurchase(product);
        Engine.Run(0.5f);
        Pay("ZFBBtn", paid: true);
        // Empty entries are dropped, so "" gives no flags for the coin and skip products. Each
        // flag must be 6, and GetBuys must list exactly these in this order, so coins and skips
        // are not recorded.
        string[] bought = flags.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        Assert.All(bought, f => Assert.Equal(6, PlayerPrefs.GetInt(f)));
        Assert.Equal(bought, SaveBuy.instance.GetBuys());
        if (count != null) Assert.Equal(value, PlayerPrefs.GetInt(count));
    }

    [Fact]
    public void SpinnerShowsWhilePayingAndHidesAfterOrByItselfAfterFiftySeconds() {
        Game.Start(2);
        Game.Tap(TipsButton);
        Game.Tap("GetFreeTips");
        // Closing the pay panel leaves the spinner up until it stops between 48.5 and 49.5 s.
        // Count shows there is a single spinner.
        Assert.True(Spinning);
        Assert.Equal(1, Game.Count<DoRotate>());
        Pay("closeBtn");
        Engine.Run(48.5f);
        Assert.True(Spinning);
        Engine.Run(1f);
        Assert.False(Spinning);

        // In the menu the same single spinner appears, and an unpaid payment button hides it at
        // once.
        Game.Load(0);
        Game.Tap("/Canvas/Panel/MenuP2/BuyADButton");
        Assert.True(Spinning);
        Assert.Equal(1, Game.Count<DoRotate>());
        Pay("ZFBBtn");
        Assert.False(Spinning);
    }

    [Fact]
    public void SkipUsesASavedKeyOrBuysOneAndShowsOnlyWhenDue() {
        // skipDelegate is static and is cleared so a delegate from an earlier test is not used
        // here.
        PurchaseManager.skipDelegate = null;
        Game.Start(2);
        var room = GameController.LoadMain("Shop", "Skip").transform;
        var skip = room.Find("SkipButton").gameObject;
        // The skip collider stays off while S1 is missing, and the label shows the price 1. Within
        // 1 s of adding S1 it turns on.
        Engine.Run(0.2f);
        Assert.False(skip.GetComponent<Collider2D>().enabled);
        Assert.Equal("Skip:1 元", skip.GetComponentInChildren<TextMesh>().text);
        Steps.AddStep("S1");
        Engine.Run(1f);
        Assert.True(skip.GetComponent<Collider2D>().enabled);

        // With one saved key, clicking skip solves without payment: PuzzlePuzzle reads HasSolved,
        // Prize shows, the button hides and the key count drops to 0.
        PlayerPrefs.SetInt("SkipPuzzleKey", 1);
        Game.Click(skip);
        Assert.Equal("HasSolved", PlayerPrefs.GetString("PuzzlePuzzle"));
        Assert.True(room.Find("Prize").gameObject.activeSelf);
        Assert.False(skip.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("SkipPuzzleKey"));

        // With no key left, ClockSkip opens the pay panel. A paid purchase shows both Clock
        // rewards and spends the bought key at once, so SkipPuzzleKey stays 0.
        Game.Click(room.Find("ClockSkip").gameObject);
        Assert.Equal("购买信息：跳过 1 元", PayText());
        Pay("WXBtn", paid: true);
        Assert.True(room.Find("Clock/ClockReward").gameObject.activeSelf && room.Find("Clock/ClockReward2").gameObject.activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt("ClockT2"));
        Assert.Equal(0, PlayerPrefs.GetInt("SkipPuzzleKey"));

        // A lock needing no step: its skip hides once it is solved by hand.
        room.Find("Lock").GetComponent<AbstractPuzzleSolved>().PuzzleSolve();
        // The 1 s run gives LockSkip time to notice the solve and turn off.
        Engine.Run(1f);
        Assert.False(room.Find("LockSkip").GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void ASkipBoughtAfterAClosedPanelSolvesOnceAndAnUnpaidOneIsDropped() {
        PurchaseManager.skipDelegate = null;
        Game.Start(2);
        var room = GameController.LoadMain("Shop", "Skip").transform;
        var clockSkip = room.Find("ClockSkip").gameObject;
        // Closing the first panel leaves nothing pending. The second, paid purchase solves Clock
        // and spends its key.
        Game.Click(clockSkip);
        Pay("closeBtn");
        Game.Click(clockSkip);
        Pay("WXBtn", paid: true);
        Assert.True(room.Find("Clock/ClockReward").gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("SkipPuzzleKey"));

        // An unpaid tap followed by a paid focus return grants the key, SkipPuzzleKey 1, but
        // PuzzlePuzzle stays empty, so the puzzle is not solved.
        Steps.AddStep("S1");
        Engine.Run(1f);
        Game.Click(room.Find("SkipButton").gameObject);
        Pay("WXBtn");
        AndroidJavaObject.SetPaid(true);
        try { Engine.SetFocus(true); } finally { AndroidJavaObject.SetPaid(false); }
        Assert.Equal(1, PlayerPrefs.GetInt("SkipPuzzleKey"));
        Assert.Equal("", PlayerPrefs.GetString("PuzzlePuzzle"));
    }
}
