/*
 * Checks start-up and the run in the example scene: launch services and sounds, the play and start
 * buttons, scoring and the digit layout, lane movement and refilling, collisions, extra lives,
 * coins, the tutorial, game over, retry and back. StartRun, ClearLanes and RunnerAtKoala place
 * objects directly, so a test decides exactly when the koala meets a runner. KoalaControl and
 * SquirrelManager state, including statics such as score and cs, is read and written directly to
 * reach cases without long play. In the Do commands, "frames 30" after a tap or a start gives a
 * jump time to land.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1-10: start-up and the run, through the example's scene.
public class RunTests : GameTest
{
    /// <summary>
    /// Looked up again on each access, since the scene is reloaded for every test.
    /// </summary>
    static KoalaControl Koala => Get<KoalaControl>("Koala");
    static SquirrelManager Lanes => SquirrelManager.sm;

    /// <summary>Past the tutorial, played and started; the first jump has landed on the right trunk.</summary>
    void StartRun(params (string, int)[] prefs)
    {
        // The tutorial and consent prefs go after the caller's pairs. After the 30 frames the
        // first landing has scored 1.
        Start(prefs.Append(("tutorial", 3)).Append(("consent", 1)).ToArray());
        Do("send Play playGame", "send StartButton startGame", "frames 30");
    }

    /// <summary>Moves every runner far off screen, each lane on its side of travel.</summary>
    static void ClearLanes()
    {
        // Each runner is put far upstream of its travel: left runners, which move down, high
        // above, and right runners, which move up, far below. No runner is then near the koala or
        // past the refill edge, and x ±2.319 keeps each runner in its lane.
        foreach (var s in Lanes.squirrels_left) s.transform.position = new Vector2(-2.319f, 100);
        foreach (var s in Lanes.squirrels_right) s.transform.position = new Vector2(2.319f, -100);
    }

    /// <summary>Puts a runner of the lane being climbed at the koala's height plus dy.</summary>
    static GameObject RunnerAtKoala(int index, float dy = 0)
    {
        // The runner is placed 0.15 to the side of the koala and dy above it, which puts it in the
        // right-hand lane the koala climbs after its first landing.
        var s = Lanes.squirrels_right[index];
        s.transform.position = Find("Koala").transform.position + new Vector3(0.15f, dy);
        return s;
    }

    [Fact]
    public void StartUpAssignsSoundsStartsServicesScalesAndRestoresOncePerInstall()
    {
        Start();
        var sources = Find("Sounds").GetComponents<AudioSource>();
        // Fifteen sound sources, the last one holding the prize-machine clip.
        Assert.Equal(15, sources.Length);
        Assert.Equal("prize_machine_win", sources[14].clip.name);
        var printed = Printed();
        foreach (var line in new[] { "[billing] supported", "[ads] rewarded video fetched", "[analytics] session started", "[games] signed in", "[offers] restore" })
            Assert.Contains(line, printed);
        Assert.True(HZIncentivizedAd.isAvailable());
        Assert.Equal(5f, Camera.main.orthographicSize);
        Assert.False(Shown("BatchPopUp") || Shown("BatchCross"));
        // The Batch pref marks the restore as done, so loading the scene again must not restore a
        // second time.
        Assert.Equal(1, PlayerPrefs.GetInt("Batch"));

        Scene.Load();
        Assert.DoesNotContain("[offers] restore", Printed());
    }

    [Fact]
    public void PlayShowsTheGameAndStartBeginsTheRun()
    {
        Start(("consent", 1));
        Do("send Play playGame");
        Assert.True(Shown("InGame/StartButton") && Shown("InGame/Score"));
        Assert.False(Shown("MainMenu") || Shown("InGame/Tutorial"));

        Do("send StartButton startGame");
        Assert.True(Koala.enabled);
        // Starting fills ten runners into each lane.
        Assert.Equal(10, Lanes.squirrels_left.Count);
        Assert.Equal(10, Lanes.squirrels_right.Count);
        Assert.Equal(0, SquirrelManager.score);
        Assert.Equal("0", Digits("InGame/Score"));
        Assert.False(Shown("InGame/StartButton"));
    }

    [Fact]
    public void EachLandingScoresAndRedrawsTheDigitsCentred()
    {
        StartRun();
        ClearLanes();
        Assert.Equal(1, SquirrelManager.score);
        Assert.Equal(2.165f, Find("Koala").transform.position.x);
        // Score is set to 11, so the next landing shows 12 and the koala lands on the left trunk.
        SquirrelManager.score = 11;
        Do("tap", "frames 30");
        Assert.Equal(-2.165f, Find("Koala").transform.position.x);
        Assert.Equal("12", Digits("InGame/Score"));
        // Skip(1) drops the Score object's own RectTransform, which GetComponentsInChildren
        // includes. The two digits then sit at -32 and 32, centred.
        Assert.Equal(new[] { -32f, 32f }, Find("InGame/Score").GetComponentsInChildren<RectTransform>().Skip(1).Select(r => r.anchoredPosition.x));
    }

    [Fact]
    public void TheClimbSpeedsUpToScoreTenAndTheGapsNarrowToFifteen()
    {
        StartRun();
        ClearLanes();
        float climb = Koala.climbSpeed, gap = SquirrelManager.currentMinGap;
        // The score is set before each tap. A tap at 9 still speeds up the climb and one at 10
        // does not; the gap still narrows at 14 but not at 15.
        foreach (var (score, faster, narrower) in new[] { (9, true, true), (10, false, true), (14, false, true), (15, false, false) })
        {
            SquirrelManager.score = score;
            Do("tap", "frames 30");
            Assert.Equal(faster, Koala.climbSpeed > climb);
            Assert.Equal(narrower, SquirrelManager.currentMinGap < gap);
            // The static cs must follow the instance's climbSpeed.
            Assert.Equal(Koala.climbSpeed, KoalaControl.cs);
            (climb, gap) = (Koala.climbSpeed, SquirrelManager.currentMinGap);
        }
    }

    [Fact]
    public void LanesRunDownOnTheLeftAndUpOnTheRightAndRefillOffScreen()
    {
        StartRun();
        GameObject left = Lanes.squirrels_left[0], right = Lanes.squirrels_right[0];
        float leftY = left.transform.position.y, rightY = right.transform.position.y;
        Do("frames 60");
        // Over 60 frames each lane has moved by about cs, checked to one decimal place: the left
        // lane down and the right lane up.
        Assert.Equal(leftY - KoalaControl.cs, left.transform.position.y, 1);
        Assert.Equal(rightY + KoalaControl.cs, right.transform.position.y, 1);

        var last = Lanes.squirrels_right[9];
        // A right runner placed 2.1 above heightTop is destroyed on the next frame, and the lane
        // is topped back up to ten. The new last runner sits at least currentMinGap below the
        // previous last one, with a tolerance of 0.01.
        right.transform.position = new Vector2(2.319f, SquirrelManager.heightTop + 2.1f);
        Do("frames 1");
        Assert.True(right == null);
        Assert.Equal(10, Lanes.squirrels_right.Count);
        Assert.True(Lanes.squirrels_right[9].transform.position.y < last.transform.position.y - SquirrelManager.currentMinGap + 0.01f);
    }

    [Fact]
    public void GameOverSavesTheBestReportsFreezesAndShowsTheWindow()
    {
        StartRun(("best", 0));
        ClearLanes();
        SquirrelManager.score = 150;
        // Without a tap, the 200 frames end the run at the preset score of 150.
        Do("frames 200");
        var printed = Printed();
        Assert.Contains("[sound] hit", printed);
        Assert.Contains("[analytics] Game over Score=150", printed);
        Assert.Contains("[games] score 150 submitted", printed);
        // At 150 the third achievement is reported but not the fourth.
        Assert.Contains("YOUR_ACHIEVEMENT_ID_3", printed);
        Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_4", printed);
        Assert.Equal(150, PlayerPrefs.GetInt("best"));
        Assert.True(SquirrelManager.record);
        Assert.False(Koala.enabled);
        // Game over stops the koala and every left runner and plays the fall animation.
        Assert.All(Lanes.squirrels_left, s => Assert.False(s.GetComponent<SquirrelRun>().enabled));
        Assert.Equal("koala_fall", Get<Animator>("Koala/char0").state);

        Do("send char0 gameOverAppear");
        Assert.False(Shown("InGame"));
        Assert.Equal("150", Digits("GameOver/Score"));
        Assert.Equal("150", Digits("GameOver/Best"));
        // A score of 150 earns the gold medal.
        Assert.Equal("sprite_gold", Get<UnityEngine.UI.Image>("GameOver/Medal").sprite.name);
        Do("frames 40");
        // After 40 more frames the Record image shows and the score digits are hidden.
        Assert.True(Get<UnityEngine.UI.Image>("GameOver/Record").enabled);
        Assert.False(Shown("GameOver/Score"));
    }

    [Fact]
    public void ALowerScoreIsNoRecordAndEarnsNoMedal()
    {
        StartRun(("best", 9));
        ClearLanes();
        SquirrelManager.score = 3;
        Do("frames 200", "send char0 gameOverAppear", "frames 40");
        // A score of 3 against a best of 9 is no record, so the best stays 9 and the medal is
        // fully transparent.
        Assert.False(SquirrelManager.record);
        Assert.Equal("9", Digits("GameOver/Best"));
        Assert.Equal(0, Get<UnityEngine.UI.Image>("GameOver/Medal").color.a);
        Assert.False(Get<UnityEngine.UI.Image>("GameOver/Record").enabled);
    }

    /// <summary>A runner in the lane being climbed hits within its box above or below the koala.</summary>
    [Fact]
    public void AVisibleSquirrelHitsWithinItsBoxOnly()
    {
        // A runner hits at 0.25 above the koala but not at 0.4, and at 0.5 below but not at 0.6,
        // so the box reaches further below. A hidden runner never hits, and each case starts a new
        // run.
        foreach (var (offset, visible, hits) in new[] { (0.25f, true, true), (0.4f, true, false), (-0.5f, true, true), (-0.6f, true, false), (0f, false, false) })
        {
            StartRun();
            ClearLanes();
            RunnerAtKoala(0, offset).GetComponent<SpriteRenderer>().enabled = visible;
            Do("frames 1");
            Assert.Equal(hits, !Koala.enabled);
        }
    }

    [Fact]
    public void ASecondLifeHidesTheSquirrelAndTheRunGoesOn()
    {
        // One life absorbs the first hit: the runner is hidden, lives drop to 0, a heart-tagged
        // object appears and the Coins heart hides. The second hit ends the run and removes the
        // heart object.
        StartRun(("lives", 1));
        Assert.True(Shown("Coins/Heart"));
        ClearLanes();
        var s = RunnerAtKoala(0);
        Do("frames 1");
        Assert.True(Koala.enabled);
        Assert.False(s.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("lives"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("heart"));
        Assert.False(Shown("Coins/Heart"));

        RunnerAtKoala(1);
        Do("frames 1");
        Assert.False(Koala.enabled);
        Assert.Null(GameObject.FindGameObjectWithTag("heart"));
    }

    [Fact]
    public void EveryFourthLandingSpawnsACoinThatTheKoalaCollects()
    {
        StartRun(("coins", 7));
        ClearLanes();
        for (int landing = 2; landing <= 4; landing++)
        {
            // The first landing came from StartRun; the check sees no coin after landings 1 to 3,
            // and the last tap makes landing 4.
            Assert.Empty(GameObject.FindGameObjectsWithTag("coin"));
            Do("tap", "frames 30");
        }
        var coin = GameObject.FindGameObjectWithTag("coin");
        Assert.NotNull(coin);
        // The coin is moved to x 0 at the koala's height, so the next jump crosses it within 12
        // frames.
        coin.transform.position = new Vector2(0, Find("Koala").transform.position.y);
        Do("tap", "frames 12");
        Assert.Contains("[sound] pick_coin", Printed());
        // Picking the coin up adds one: 7 + 1 = 8.
        Assert.Equal(8, PlayerPrefs.GetInt("coins"));
        Assert.Equal("8", Digits("Coins/Digits"));
        Assert.True(coin == null);
        // The pickup throws five particles, and all of them are gone 20 frames later.
        Assert.Equal(5, Particles());
        Do("frames 20");
        Assert.Equal(0, Particles());
    }

    /// <summary>
    /// Counts the active objects that carry a ThrowParticle.
    /// </summary>
    static int Particles() => Engine.AllActive().Count(g => g.GetComponent<ThrowParticle>() != null);

    [Fact]
    public void TheFirstThreeRunsPauseWithThePromptUntilTheTutorialEnds()
    {
        // With tutorial at 2, the run pauses after 70 frames with time scale 0 and shows the
        // prompt and start button.
        Start(("consent", 1), ("tutorial", 2));
        Do("send Play playGame", "send StartButton startGame", "frames 30");
        ClearLanes();
        Do("frames 70");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("InGame/Tutorial") && Shown("InGame/StartButton"));
        Do("tap", "send StartButton startGame", "frames 30");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(-2.165f, Find("Koala").transform.position.x);
        // The tutorial is still on after the resumed jump to the left; the next landing ends it
        // and sets the pref to 3, and a restart does not turn it back on.
        Assert.True(Koala.tutorialas);
        Do("tap", "frames 30");
        Assert.False(Koala.tutorialas);
        Assert.Equal(3, PlayerPrefs.GetInt("tutorial"));
        Do("send StartButton startGame");
        Koala.restart();
        Assert.False(Koala.tutorialas);
    }

    [Fact]
    public void AJumpAtScoreSevenEndsTheTutorialAndTheEdgePausesInIt()
    {
        // With no tutorial pref the tutorial is on, and a runner hit only hides the runner instead
        // of ending the run.
        Start(("consent", 1));
        Do("send Play playGame", "send StartButton startGame", "frames 30");
        ClearLanes();
        var s = RunnerAtKoala(0);
        Do("frames 1");
        Assert.True(Koala.enabled);
        Assert.False(s.GetComponent<SpriteRenderer>().enabled);
        // Moving the koala to y 4.1 reaches the edge, which pauses time in the tutorial.
        Find("Koala").transform.position = new Vector2(2.165f, 4.1f);
        Do("frames 1");
        Assert.Equal(0f, Time.timeScale);
        SquirrelManager.score = 7;
        Do("tap");
        Assert.False(Koala.tutorialas);
        // A tap at score 7 ends the tutorial, and the pref becomes 1.
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
    }

    [Fact]
    public void RetryStartsOverAndBackReturnsToTheMenu()
    {
        StartRun();
        ClearLanes();
        Do("frames 200", "send char0 gameOverAppear");
        var old = Lanes.squirrels_left[0];
        Do("send Retry retry");
        // Retry destroys the old runners and leaves both lanes empty until the next start.
        Assert.True(old == null);
        Assert.Empty(Lanes.squirrels_left);
        Assert.Equal(0, SquirrelManager.score);
        Assert.False(Shown("GameOver"));
        Assert.True(Shown("InGame/StartButton"));
        // Retry puts the koala back at (-2.165, -0.47) and shows its sprite again.
        Assert.Equal(new Vector3(-2.165f, -0.47f), Find("Koala").transform.position);
        Assert.True(Get<SpriteRenderer>("Koala/char0").enabled);

        Do("send StartButton startGame", "frames 30");
        ClearLanes();
        Do("frames 200", "send char0 gameOverAppear", "send GameOver/Back back");
        Assert.True(Shown("MainMenu"));
        // Back returns to the menu, hides the game panels and coin display, and applies the same
        // reset as retry.
        Assert.False(Shown("GameOver") || Shown("InGame") || Shown("Coins"));
        Assert.Equal(0, SquirrelManager.score);
        Assert.Equal(new Vector3(-2.165f, -0.47f), Find("Koala").transform.position);
    }

    [Fact]
    public void TheCoinDisplayCentresTheDigitsWithIconAnimationAndHeartBeside()
    {
        Start(("consent", 1), ("coins", 123), ("lives", 1));
        Do("send Shop shop");
        Assert.Equal("123", Digits("Coins/Digits"));
        // The three digits are centred at -44, 0 and 44, with the icon and add-coins animation at
        // x -99 and the heart at x 100.
        Assert.Equal(new[] { -44f, 0f, 44f }, Find("Coins/Digits").GetComponentsInChildren<RectTransform>().Skip(1).Select(r => r.anchoredPosition.x));
        Assert.Equal(new Vector2(-99, -168), Get<RectTransform>("Coins/Icon").anchoredPosition);
        Assert.Equal(new Vector2(-99, -168), Get<RectTransform>("Coins/AddCoins").anchoredPosition);
        Assert.Equal(new Vector2(100, -168), Get<RectTransform>("Coins/Heart").anchoredPosition);
        PlayerPrefs.SetInt("lives", 0);
        // Calling updateCoins directly with lives 0 hides the heart.
        Get<coinsUpdate>("Coins").updateCoins();
        Assert.False(Shown("Coins/Heart"));
    }
}
