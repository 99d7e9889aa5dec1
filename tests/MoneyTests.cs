/*
 * Checks the game's money side through the example scene: interstitial and rewarded-video ads,
 * in-app purchases, redeemed and restored offers, the ads timer and the koala's trigger. Each test
 * seeds player prefs through Start, drives the scene with Do commands, and then reads prefs, UI
 * components and Printed text. Printed is read and discarded after setup, so the later Contains
 * and DoesNotContain checks look only at the text from the step under test. Static state such as
 * AdsManager.skaitliukas, GoogleIAB.paidProducts and UnlockModule.restorable is set directly to
 * reach each case.
 */
using System.Collections.Generic;
using Batch;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 18-21 and 23: ads, billing, offers and the small scripts, through the example's scene.
public class MoneyTests : GameTest
{
    /// <summary>
    /// Product id of the no-ads purchase, used both as the buyInApp argument and as the entry
    /// preloaded into paidProducts.
    /// </summary>
    const string NoAds = "seltenix.koalakeen.noads";

    /// <summary>
    /// The caller's prefs come first, followed by consent 1 and tutorial 3, so a test passes only
    /// what differs. The 300 frames let the untouched run end before gameOverAppear opens the
    /// window.
    /// </summary>
    void GameOverWindow(params (string, int)[] prefs)
    {
        Start(new List<(string, int)>(prefs) { ("consent", 1), ("tutorial", 3) }.ToArray());
        Do("send Play playGame", "send StartButton startGame", "frames 300", "send char0 gameOverAppear");
        Printed();
    }

    /// <summary>
    /// Looked up on AdsManager at each use, so it only works after Start has loaded the scene.
    /// </summary>
    static UnlockModule Offers => GameObject.Find("AdsManager").GetComponent<BatchPlugin>().Unlock;

    /// <summary>The 1st play fetches (none is ready), the 5th shows it with time paused, the 6th
    /// passes, the 10th fetches again, and the "ads" pref stops even a ready one.</summary>
    [Fact]
    public void TheInterstitialShowsOnTheFirstFifthAndTenthPlayUnlessAdsAreOff()
    {
        GameOverWindow();
        // Reaching the game-over window already counts as play 1.
        Assert.Equal(1, AdsManager.skaitliukas);
        // Each pair is the play count and the expected ads line; null, as for play 6, means no ads
        // line at all.
        foreach (var (play, printed) in new[] { (1, "[ads] interstitial fetched"), (5, "[ads] interstitial shown, time scale 0"), (6, null), (10, "[ads] interstitial fetched") })
        {
            AdsManager.skaitliukas = play;
            Do("send GameOver showInterstitial");
            var text = Printed();
            if (printed == null) Assert.DoesNotContain("[ads]", text); else Assert.Contains(printed, text);
            // Even the shown interstitial of play 5, which pauses with time scale 0, leaves the
            // time scale back at 1 once the step ends.
            Assert.Equal(1f, Time.timeScale);
        }
        // An interstitial is fetched first so one is ready, and the ads pref of 1 must still stop
        // it at play 10.
        HZInterstitialAd.fetch();
        PlayerPrefs.SetInt("ads", 1);
        AdsManager.skaitliukas = 10;
        Do("send GameOver showInterstitial");
        Assert.DoesNotContain("shown", Printed());
    }

    [Fact]
    public void AWatchedRewardedVideoAddsFiveCoinsInTheGameOverWindowAndTheShop()
    {
        GameOverWindow(("coins", 3));
        Assert.True(Get<Image>("GameOver/FreeCoins").enabled);
        // With 3 coins, FreeCoins sits alone at x 0. Compare the 60-coin layout in the next test,
        // where Spin sits beside it.
        Assert.Equal(new Vector2(0, -201), Get<RectTransform>("GameOver/FreeCoins").anchoredPosition);
        Do("send FreeCoins showReward");
        Assert.Contains("[sound] addcoins", Printed());
        // The reward adds five coins: 3 + 5 = 8.
        Assert.Equal(8, PlayerPrefs.GetInt("coins"));
        Assert.Equal("8", Digits("Coins/Digits"));
        Assert.Equal("addcoins", Get<Animator>("Coins/AddCoins").state);

        Do("send GameOver/Back back", "send Shop shop", "send ShopWindow/FreeCoins showReward");
        // The shop's button adds five more: 8 + 5 = 13.
        Assert.Equal(13, PlayerPrefs.GetInt("coins"));
    }

    /// <summary>A watched video is fetched again, even while an interstitial is ready; the buttons
    /// hide or grey out when none is ready.</summary>
    [Fact]
    public void TheFreeCoinsButtonsFollowTheVideosAvailability()
    {
        GameOverWindow(("coins", 60));
        Assert.Equal(new Vector2(-111, -201), Get<RectTransform>("GameOver/FreeCoins").anchoredPosition);
        Assert.Equal(new Vector2(110, -201), Get<RectTransform>("GameOver/Spin").anchoredPosition);
        HZInterstitialAd.fetch();
        Do("send FreeCoins showReward", "send FreeCoins showReward");
        // Both rewards count, 60 + 5 + 5 = 70, so the video was fetched again after the first one
        // was watched.
        Assert.Equal(70, PlayerPrefs.GetInt("coins"));
        // Starting again is expected to leave no video ready, since the game-over FreeCoins button
        // is disabled after the retry.
        HeyzapAds.start("", HeyzapAds.FLAG_NO_OPTIONS);
        Do("send Retry retry", "send StartButton startGame", "frames 300", "send char0 gameOverAppear");
        Assert.False(Get<Image>("GameOver/FreeCoins").enabled);
        HeyzapAds.start("", HeyzapAds.FLAG_NO_OPTIONS);
        Do("send GameOver/Back back", "send Shop shop");
        Assert.False(Get<Button>("ShopWindow/FreeCoins").interactable);
        Do("send ShopWindow/FreeCoins showReward");
        // The greyed-out button adds nothing, so the coins stay at 70.
        Assert.Equal(70, PlayerPrefs.GetInt("coins"));
        Do("send ShopWindow/Back back", "send Shop shop");
        // Reopening the shop checks availability again, and the button becomes interactable.
        Assert.True(Get<Button>("ShopWindow/FreeCoins").interactable);
    }

    [Fact]
    public void TheShopSellsOnlyWhatIsPaidForAndTheInventoryRestoresNoAds()
    {
        Start(("consent", 1), ("coins", 1));
        Do("send Shop shop");
        Assert.True(Shown("ShopWindow") && Shown("Coins"));
        // Neither id is in paidProducts yet, so both purchases fail and neither pref changes.
        Do("send ShopWindow/NoAds buyInApp " + NoAds, "send Coins1 buyInApp seltenix.koalakeen.coins1");
        Assert.Contains("failed: not paid", Printed());
        Assert.Equal(0, PlayerPrefs.GetInt("ads"));
        Assert.Equal(1, PlayerPrefs.GetInt("coins"));

        foreach (var (button, added) in new[] { ("Coins1", 50), ("Coins2", 110), ("Coins3", 250) })
        {
            // The id is built from the button name: "Coins1" gives Substring(1) "oins1", so the id
            // ends in "coins1".
            var id = "seltenix.koalakeen.c" + button.Substring(1).ToLower();
            GoogleIAB.paidProducts.Add(id);
            int coins = PlayerPrefs.GetInt("coins");
            Do("send " + button + " buyInApp " + id);
            Assert.Equal(coins + added, PlayerPrefs.GetInt("coins"));
            // A completed purchase removes its id from paidProducts.
            Assert.DoesNotContain(id, GoogleIAB.paidProducts);
        }
        // The coins add up as 1 + 50 + 110 + 250 = 411.
        Assert.Equal("411", Digits("Coins/Digits"));
        GoogleIAB.paidProducts.Add(NoAds);
        Do("send NoAds buyInApp " + NoAds, "send ShopWindow/Back back");
        Assert.Equal(1, PlayerPrefs.GetInt("ads"));
        Assert.False(Shown("ShopWindow") || Shown("Coins"));

        // After a fresh install, a paid no-ads product must restore the ads pref at start-up.
        NewInstall();
        GoogleIAB.paidProducts.Add(NoAds);
        Start();
        Assert.Equal(1, PlayerPrefs.GetInt("ads"));
    }

    [Fact]
    public void AnOfferShowsItsMessageAndGrantsNoAdsOneLifeAndCoins()
    {
        Start(("consent", 1), ("coins", 2));
        Offers.Redeem(new Offer(new List<Feature> { new Feature("NOADS", null, null, 0) },
            new List<Resource> { new Resource("LIVES", null, 3), new Resource("COINS", null, 40) },
            new Dictionary<string, string> { ["reward_message"] = "Thanks!" }));
        Assert.Equal("Thanks!", Get<Text>("BatchPopUp/Message").text);
        // NOADS sets ads to 1. Lives become 1 even though the resource says 3, and the coins
        // become 2 + 40 = 42.
        Assert.Equal((1, 1, 42), (PlayerPrefs.GetInt("ads"), PlayerPrefs.GetInt("lives"), PlayerPrefs.GetInt("coins")));
        Do("send BatchPopUp/Close closePopUp");
        Assert.False(Shown("BatchPopUp"));
    }

    [Fact]
    public void ACrossOfferShowsItsLinkInsteadOfGranting()
    {
        Start(("consent", 1));
        Offers.Redeem(new Offer(new List<Feature> { new Feature("NOADS", null, null, 0) }, new List<Resource> { new Resource("CROSS", null, 1) },
            new Dictionary<string, string> { ["reward_message"] = "Try this", ["link"] = "market://details?id=other" }));
        // A CROSS resource opens BatchCross instead of BatchPopUp, and the NOADS feature in the
        // same offer is not granted.
        Assert.False(Shown("BatchPopUp"));
        Assert.Equal("Try this", Get<Text>("BatchCross/Message").text);
        Assert.Equal(0, PlayerPrefs.GetInt("ads"));
        Do("send Download openLink");
        Assert.Contains("[open url] market://details?id=other", Printed());
        Assert.False(Shown("BatchCross"));
    }

    [Fact]
    public void ARestoreWithNoAdsSetsTheAdsPref()
    {
        // These are seeded before Start; the unknown OTHER feature is passed over, while NOADS
        // still sets the pref.
        UnlockModule.restorable.Add(new Feature("NOADS", null, null, 0));
        UnlockModule.restorable.Add(new Feature("OTHER", null, null, 0));
        Start();
        Assert.Equal(1, PlayerPrefs.GetInt("ads"));
    }

    [Fact]
    public void AdsTimerStopsAfterAMinuteAndTriggerPrintsWhatEnters()
    {
        Start(("consent", 1));
        var timer = Get<AdsTimer>("AdsManager");
        // The timer switches off somewhere between frame 3590 and frame 3610, and its counter is
        // then 0.
        Do("frames 3590");
        Assert.True(timer.enabled);
        Do("frames 20");
        Assert.False(timer.enabled);
        Assert.Equal(0f, timer.timer);

        Do("send Play playGame", "send StartButton startGame");
        Printed();
        // The trigger prints the name of the object that entered.
        Do("send Koala OnTriggerEnter2D Squirrel(Clone)");
        Assert.Equal("Squirrel(Clone)", Printed().Trim());
    }
}
