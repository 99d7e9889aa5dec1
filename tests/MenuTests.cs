/*
 * Drives the example's scene through typed lines to check the consent window, the character
 * carousel, the prize machine reached from the select and game-over windows, mute, outside links,
 * the games service and sharing. Each test starts from a fresh install with the prefs a former
 * session would have left, then sends button and clip-event methods by object path, runs frames,
 * drags or taps. Checks read shown objects, saved prefs, static script state and printed lines.
 * Printed() is called first to drop earlier output, and Random is reseeded just before a draw so
 * the prize outcome is set by the seed.
 */
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 11-17: menus, carousel, prize machine, sound, links, leaderboard and share, through the
// example's scene.
public class MenuTests : GameTest
{
    /// <summary>
    /// Keys char1 through char8; passing each with value 1 as a pref marks all of them owned. char0
    /// is not among them.
    /// </summary>
    static readonly string[] AllOwned = Enumerable.Range(1, 8).Select(i => "char" + i).ToArray();

    [Fact]
    public void ConsentShowsUntilAgreedAndALaterStartKeepsItHidden()
    {
        Start();
        Assert.True(Shown("Consent"));
        // More-info already stores consent as 1, yet the window stays until Ok; the reload below
        // then finds the saved pref and keeps it hidden.
        Do("send MoreInfo moreinfo");
        Assert.Contains("[open url] http://www.seltenix.lt/privacy/", Printed());
        Assert.Equal(1, PlayerPrefs.GetInt("consent"));
        Do("send Ok ok");
        Assert.False(Shown("Consent"));
        Scene.Load();
        Assert.False(Shown("Consent"));
    }

    [Fact]
    public void TheCarouselOpensOnTheSavedCharacterAndBackSavesOnlyAnOwnedChoice()
    {
        Start(("consent", 1), ("selected", 2), ("char2", 1));
        Do("send Select charS", "frames 60");
        // After 60 frames char2 is centred: the carousel's x is 3 and the centred character is
        // scaled to 3, while char1, with no ownership pref, is tinted to red 50 against char0's
        // 255.
        Assert.Equal(3f, Find("Carousel").transform.localPosition.x);
        Assert.Equal(3f, Find("Carousel/char2").transform.localScale.x);
        Assert.Equal(50, Get<SpriteRenderer>("Carousel/char1").color.r);
        Assert.Equal(255, Get<SpriteRenderer>("Carousel/char0").color.r);
        // Clears earlier output so the snap sound is known to come from the drag.
        Printed();

        Do("drag 540 400 3", "frames 120");
        Assert.Contains("[sound] character_snap", Printed());
        Assert.NotEqual("char2", Back_Select.selected);
        Assert.Equal(3f, Find("Carousel/" + Back_Select.selected).transform.localScale.x);
        Assert.Equal(1.5f, Find("Carousel/char2").transform.localScale.x);
        Do("send CharSelect/Back back");
        // The first drag ends on a character with no owned pref, so Back leaves the stored
        // selection at 2 and the koala keeps char2.
        Assert.Equal(2, PlayerPrefs.GetInt("selected"));
        Assert.True(Shown("Koala/char2") && Shown("MainMenu"));

        // A longer drag the other way ends on char0, which Back does save, swapping the koala's
        // shown child.
        Do("send Select charS", "frames 1", "drag 300 1000 5", "frames 120", "send CharSelect/Back back");
        Assert.Equal(0, PlayerPrefs.GetInt("selected"));
        Assert.True(Shown("Koala/char0"));
        Assert.False(Shown("Koala/char2"));
    }

    /// <summary>The slot of the character nearest the centre, and none past either end.</summary>
    [Fact]
    public void TheCarouselPicksTheCharacterNearestTheCentre()
    {
        Start(("consent", 1));
        Do("send Select charS");
        // The cases fit a slot every 1.5 units down from char0 at 6 (char2 at 3, as above): 5.2 is
        // 0.7 from char1's 4.5 but 0.8 from char0's 6, 0.8 is nearer char3's 1.5 than char4's 0,
        // and 9, past the end, still gives char0.
        foreach (var (x, nearest) in new[] { (5.89f, "char0"), (5.2f, "char1"), (0.8f, "char3"), (-5.9f, "char8"), (9f, "char0") })
        {
            // The position is set directly, then one frame lets the carousel recompute its
            // selection.
            Find("Carousel").transform.localPosition = new Vector2(x, 0);
            Do("frames 1");
            Assert.Equal(nearest, Back_Select.selected);
        }
    }

    [Fact]
    public void ASpinFromTheSelectWindowCostsFiftyAndReturnsThere()
    {
        // Exactly 50 coins: the spin spends them all, leaving 0.
        Start(("consent", 1), ("coins", 50));
        Do("send Select charS", "send Spin spin");
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.True(Shown("Machine") && Shown("MachineFonas"));
        Assert.False(Shown("CharSelect") || Shown("Coins"));
        // These sends stand for the machine clip's events, in the order the clips raise them.
        Do("send Machine playAppearSound", "frames 30");
        var hand = Find("Machine/Hand").transform.localPosition.x;
        Assert.True(hand < 0);
        // Reseeding right before the tap makes the draw land on char3, which no pref owned, so it
        // is won, saved as owned and selected.
        UnityEngine.Random.InitState(3);
        Do("tap", "frames 10", "send Hand playDown", "send Hand playUp", "send Hand toggleUzrasas");
        // The hand returns to its recorded x within one decimal place.
        Assert.Equal(hand, Find("Machine/Hand").transform.localPosition.x, 1);
        Assert.Contains("[sound] prize_machine_win", Printed());
        Assert.Equal(1, PlayerPrefs.GetInt("char3"));
        Assert.Equal(3, PlayerPrefs.GetInt("selected"));
        Assert.Equal("youwon", Get<SpriteRenderer>("Machine/Label").sprite.name);
        Assert.Equal("char3", Get<SpriteRenderer>("Machine/Character").sprite.name);
        Assert.True(Shown("Machine/Halo"));

        Do("send Exit exitMachine");
        Assert.Equal("prize_machine_disappear", Get<Animator>("Machine").state);
        Do("send Machine playDisappearSound", "send Machine machinesEnd", "frames 1");
        Assert.False(Shown("Machine"));
        Assert.True(Shown("CharSelect") && Shown("Coins"));
        Assert.Equal(3f, Find("Carousel/char3").transform.localScale.x);

        // With the coins spent the button's send is refused, and calling spin directly on the
        // script also leaves the machine hidden.
        Do("send Spin spin");
        Assert.Contains("Spin can't be clicked now", Printed());
        Get<SpinMachineSelect>("Spin").spin();
        Assert.False(Shown("Machine"));
    }

    [Fact]
    public void ASpinFromTheGameOverWindowReturnsToItAndBackDoesTheSameAtOnce()
    {
        // Tutorial 3 and every character owned, so the game runs straight to game over and the
        // draw cannot win a character.
        Start(new[] { ("consent", 1), ("tutorial", 3), ("coins", 100) }.Concat(AllOwned.Select(c => (c, 1))).ToArray());
        Do("send Play playGame", "send StartButton startGame", "frames 300", "send char0 gameOverAppear");
        Assert.True(Get<Image>("GameOver/Spin").enabled);
        Do("send GameOver/Spin spin");
        Assert.False(Shown("GameOver"));
        // While the machine shows, the left squirrels are cleared and the right ones hidden;
        // closing it shows the right ones again but keeps the koala's sprite off.
        Assert.Empty(SquirrelManager.sm.squirrels_left);
        Assert.All(SquirrelManager.sm.squirrels_right, s => Assert.False(s.GetComponent<SpriteRenderer>().enabled));
        // Seed 2 with every character owned and no life held gives a life, as the first seed-2 row
        // of the draw test also shows.
        UnityEngine.Random.InitState(2);
        Do("frames 10", "tap", "send Hand toggleUzrasas");
        Assert.Equal(1, PlayerPrefs.GetInt("lives"));
        Assert.Equal("live", Get<SpriteRenderer>("Machine/Character").sprite.name);
        Do("send Exit exitMachine", "send Machine machinesEnd");
        Assert.True(Shown("GameOver") && Shown("Coins/Heart"));
        Assert.All(SquirrelManager.sm.squirrels_right, s => Assert.True(s.GetComponent<SpriteRenderer>().enabled));
        Assert.False(Get<SpriteRenderer>("Koala/char0").enabled);

        // A second spin closed at once with Back returns straight to game over, after which the
        // spin image is disabled.
        Do("send GameOver/Spin spin", "send Machine/Back back");
        Assert.False(Shown("Machine"));
        Assert.True(Shown("GameOver") && Shown("Koala"));
        Assert.False(Get<Image>("GameOver/Spin").enabled);
    }

    /// <summary>The draw: a locked character is won; an owned one gives a life on a roll above 20
    /// unless a life is held; otherwise a lose that still selects the character drawn.</summary>
    [Fact]
    public void ThePrizeDrawsBranches()
    {
        // Each row is seed, starting lives, whether char1 to char8 are owned, expected status,
        // whether lives grew and expected selection. With seed 2 and no life held, the owned draw
        // gives a life and keeps selection 0; holding a life, the same seed loses yet selects
        // char7, and with nothing owned it wins char7.
        foreach (var (seed, lives, owned, status, wonLife, selected) in new[]
        {
            (1, 0, true, 0, false, 2), (32, 0, true, 0, false, 4), (2, 0, true, 1, true, 0),
            (2, 1, true, 0, false, 7), (2, 1, false, 1, false, 7),
        })
        {
            // Each row needs its own install so prefs and save folder from the previous row do not
            // carry over.
            NewInstall();
            Start(new[] { ("consent", 1), ("coins", 50), ("lives", lives) }.Concat(owned ? AllOwned.Select(c => (c, 1)) : new (string, int)[0]).ToArray());
            Do("send Select charS", "send Spin spin");
            // Reseeding after the spin makes the tap's draw depend only on the row's seed.
            UnityEngine.Random.InitState(seed);
            Do("tap");
            Assert.Equal(status, machine_hand.status);
            Assert.Equal(wonLife, PlayerPrefs.GetInt("lives") > lives);
            Assert.Equal(selected, PlayerPrefs.GetInt("selected"));
        }
    }

    [Fact]
    public void MuteSilencesEverySoundAndFlipsTheButton()
    {
        Start(("consent", 1));
        // The mute state is saved as a pref, so the reload below still shows muteOn.
        Do("send Mute toggleMute");
        Assert.Equal(1, PlayerPrefs.GetInt("mute"));
        Assert.Equal("muteOn", Get<Image>("Mute").sprite.name);
        Printed();
        Do("send Play playGame");
        Assert.DoesNotContain("[sound]", Printed());
        Scene.Load();
        Assert.Equal("muteOn", Get<Image>("Mute").sprite.name);
        Do("send Mute toggleMute");
        Assert.Equal("muteOff", Get<Image>("Mute").sprite.name);
        Do("send Select charS");
        Assert.Contains("[sound] click", Printed());
    }

    [Fact]
    public void OutsideLinksOpenTheirAddressesAndTheMoreWindowOpensAndCloses()
    {
        Start(("consent", 1));
        Do("send Rate rate", "send More more");
        Assert.True(Shown("MoreWindow"));
        Assert.False(Shown("MainMenu"));
        Do("send MoreGames more", "send Facebook fb", "send Twitter tw", "send Youtube you", "send MoreWindow/Back back");
        Assert.False(Shown("MoreWindow"));
        Assert.True(Shown("MainMenu"));
        // Keeps the opened addresses in order, dropping the 11-character prefix with its trailing
        // space before trimming.
        var opened = Printed().Split('\n').Where(l => l.StartsWith("[open url]")).ToArray();
        Assert.Equal(new[] { "market://details?id=seltenix.koalakeen", "market://search?q=pub:UAB Seltenix", "http://facebook.seltenix.example",
            "https://www.twitter.com/Seltenix", "https://www.youtube.com/user/melnotro" }, opened.Select(l => l.Substring(11).Trim()));
    }

    [Fact]
    public void LeaderboardAndAchievementsShowWhenSignedInAndElseSignIn()
    {
        Start(("consent", 1));
        Do("send Leaderboard leaderboard", "send Achievements loadAchievements");
        var printed = Printed();
        Assert.Contains("[games] leaderboards shown", printed);
        Assert.Contains("[games] achievements shown", printed);

        // Signing out first makes each button only sign in and show nothing; after the second, the
        // service reports signed in again.
        PlayGameServices.signedIn = false;
        Do("send Achievements loadAchievements");
        printed = Printed();
        Assert.Contains("[games] signed in", printed);
        Assert.DoesNotContain("shown", printed);
        PlayGameServices.signedIn = false;
        Do("send Leaderboard leaderboard");
        Assert.DoesNotContain("shown", Printed());
        Assert.True(PlayGameServices.isSignedIn());
    }

    [Fact]
    public void ShareHandsTheScoreAndTheScreenshotToAnAndroidIntent()
    {
        Start(("consent", 1), ("tutorial", 3));
        Do("send Play playGame", "send StartButton startGame", "frames 300", "send char0 gameOverAppear");
        Printed();
        Do("send Share shareScore");
        var printed = Printed();
        // The screenshot lands in this test's own save folder, made fresh by NewInstall.
        var shot = Path.Combine(Application.persistentDataPath, "KoalaKeen.png");
        Assert.True(File.Exists(shot));
        Assert.Contains("putExtra(android.content.Intent.EXTRA_TEXT, Koala Keen score: " + SquirrelManager.score + ". ", printed);
        Assert.Contains("putExtra(android.content.Intent.EXTRA_STREAM, android.net.Uri.parse(file://" + shot + "))", printed);
        Assert.Contains("startActivity(android.content.Intent.createChooser(", printed);
    }
}
