/*
 * Builds the whole game scene in code and hands it to Engine.Load. Load first fixes the screen
 * size and time scale and makes the shared digit and character sprite lists. It then creates the
 * prefab objects, then each root window and its children, with several roots switched off through
 * Off. Last, it fills the scripts' fields with the objects they point at. Obj, UI, Off, Digits and
 * Placeholders are the small builders used throughout. The prefabs particle, coin, squirrel and
 * heart are not among the roots given to Engine.Load, so the scripts reach them only through the
 * fields set here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Batch;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene that the scripts expect (SCENE.md) in code, with the real scripts of src/ and
/// blank placeholders named after their fields for sprites and clips, and loads it.
/// </summary>
public static class Scene
{
    /// <summary>Builds and loads the scene: every Awake and OnEnable of active objects runs, then every
    /// Start.</summary>
    public static void Load()
    {
        // Set before anything is built: Program's tap and drag aim at the screen centre, here
        // (540, 960), and Camera.ScreenToWorldPoint divides by these sizes, so a portrait screen
        // gives an aspect of 1080 / 1920 = 0.5625.
        Screen.width = 1080;
        Screen.height = 1920;
        // Time.timeScale is a static field that every script shares, so it is set to 1 here, which
        // makes deltaTime equal the full frame time at the start.
        Time.timeScale = 1f;
        // Index i holds the sprite named after digit i, so digits[7] is the sprite "7"; the score
        // tables, the coin counter and StartGame's zero all use this one list.
        var digits = Enumerable.Range(0, 10).Select(i => new Sprite(i.ToString())).ToList();
        // Sprites char0 to char8; the same nine objects go to the koala's children, the carousel
        // and the machine, so one character index means the same sprite in all three places.
        var characters = Enumerable.Range(0, 9).Select(i => new Sprite("char" + i)).ToList();

        // Prefabs: outside the scene until Instantiate copies them in.
        var particle = Obj("Particle", null, typeof(SpriteRenderer), typeof(ThrowParticle));
        // Scripts find coins by the "coin" tag, and each coin's only particle prefab is the
        // Particle object above.
        var coin = Obj("Coin", null, typeof(SpriteRenderer), typeof(coinCollect));
        coin.tag = "coin";
        coin.GetComponent<coinCollect>().particles = new List<GameObject> { particle };
        // The Bounds constructor keeps half the size, so the squirrel's extents come out as (0.3,
        // 0.3).
        var squirrel = Obj("Squirrel", null, typeof(SpriteRenderer), typeof(Animator), typeof(SquirrelRun), typeof(Collider2D));
        squirrel.GetComponent<SpriteRenderer>().bounds = new Bounds(Vector3.zero, new Vector3(0.6f, 0.6f)); // chosen
        var heart = Obj("Heart", null, typeof(Animator));
        heart.tag = "heart";

        // Camera.main looks the camera up by the "MainCamera" tag, so without this tag it returns
        // null.
        var camera = Obj("Main Camera", null, typeof(Camera), typeof(ScaleRatio));
        camera.tag = "MainCamera";

        var sounds = Obj("Sounds", null, typeof(Sounds));
        // Each public AudioClip field of Sounds gets a clip named after that field, so PlayOneShot
        // prints "[sound]" followed by the field's name.
        Placeholders(sounds.GetComponent<Sounds>(), typeof(AudioClip));
        for (int i = 0; i < 15; i++) sounds.AddComponent<AudioSource>();

        var squirrelManager = Obj("SquirrelManager", null, typeof(SquirrelManager));
        // The "SM" and "CoinsManager" tags let scripts find these two managers by tag as well as
        // through the fields set below.
        squirrelManager.tag = "SM";
        squirrelManager.GetComponent<SquirrelManager>().squirrel = squirrel;

        var coinsManager = Obj("CoinsManager", null, typeof(spawnCoin));
        coinsManager.tag = "CoinsManager";
        coinsManager.GetComponent<spawnCoin>().coin = coin;

        var koala = Obj("Koala", null, typeof(KoalaControl), typeof(Trigger));
        // The koala root holds no sprite itself; its nine children char0 to char8 each carry a
        // renderer with the matching character sprite and their own KoalaFallEnd script.
        koala.transform.position = new Vector2(-2.165f, -0.47f);
        for (int i = 0; i < 9; i++)
            Obj("char" + i, koala, typeof(SpriteRenderer), typeof(Animator), typeof(KoalaFallEnd)).GetComponent<SpriteRenderer>().sprite = characters[i];

        // MainMenu starts active, while InGame, Coins, GameOver and the other windows start
        // switched off.
        var mainMenu = Obj("MainMenu", null);
        var play = UI("Play", mainMenu, typeof(PlayGame));
        var select = UI("Select", mainMenu, typeof(CharSelect));
        var shop = UI("Shop", mainMenu, typeof(global::Shop));
        var more = UI("More", mainMenu, typeof(More));
        UI("Leaderboard", mainMenu, typeof(Leaderboard));
        UI("Achievements", mainMenu, typeof(Achievements));
        UI("Rate", mainMenu, typeof(RateButton));
        // ToggleMute's Sprite fields are filled with blank sprites named after those fields.
        Placeholders(UI("Mute", mainMenu, typeof(Image), typeof(ToggleMute)).GetComponent<ToggleMute>(), typeof(Sprite));

        var inGame = Off(Obj("InGame", null));
        var startButton = UI("StartButton", inGame, typeof(StartGame));
        var score = UI("Score", inGame);
        // Score gets five Digit image children, Digit0 to Digit4.
        Digits(score, 5);
        var tutorial = UI("Tutorial", inGame);

        // The Coins window is found by its "coinsUI" tag; its coinsUpdate script gets five digit
        // images, the icon, the heart, the AddCoins animator object and the shared digit sprites.
        var coins = Off(Obj("Coins", null, typeof(coinsUpdate)));
        coins.tag = "coinsUI";
        var addCoins = UI("AddCoins", coins, typeof(Animator));
        var cu = coins.GetComponent<coinsUpdate>();
        cu.coins = Digits(UI("Digits", coins), 5);
        cu.coin_icon = UI("Icon", coins);
        cu.heart = UI("Heart", coins);
        cu.coins_animation = addCoins;
        cu.numbers = digits;

        var gameOver = Off(Obj("GameOver", null, typeof(ScoreTable), typeof(ShowInterstitial)));
        var table = gameOver.GetComponent<ScoreTable>();
        // The score and the best score get four digit images each, one fewer than the in-game
        // score.
        table.score = Digits(UI("Score", gameOver), 4);
        table.best = Digits(UI("Best", gameOver), 4);
        table.numbers = digits;
        var medal = UI("Medal", gameOver, typeof(Image), typeof(ToggleMedal)).GetComponent<ToggleMedal>();
        Placeholders(medal, typeof(Sprite));
        (medal.bronze, medal.silver, medal.gold) = (10, 25, 50); // chosen
        var record = UI("Record", gameOver, typeof(Image), typeof(Blink_record));
        // Blink_record gets the same Score object that ScoreTable writes its digits into.
        record.GetComponent<Blink_record>().score = table.score;
        record.GetComponent<Blink_record>().img = record.GetComponent<Image>();
        var retry = UI("Retry", gameOver, typeof(Retry)).GetComponent<Retry>();
        var back = UI("Back", gameOver, typeof(Back)).GetComponent<Back>();
        UI("Share", gameOver, typeof(Share));
        // Spin and FreeCoins carry an Image, so Program.Send turns down clicks on them while that
        // image is disabled; an active object with neither an Image nor a Button can always be
        // clicked.
        var endSpin = UI("Spin", gameOver, typeof(Image), typeof(SpinMachineEndWindow)).GetComponent<SpinMachineEndWindow>();
        var freeCoins = UI("FreeCoins", gameOver, typeof(Image), typeof(FreeCoins)).GetComponent<FreeCoins>();
        UI("Leaderboard", gameOver, typeof(Leaderboard));

        var charSelect = Off(Obj("CharSelect", null));
        var carousel = Obj("Carousel", charSelect, typeof(Scrolling));
        for (int i = 0; i < 9; i++)
        {
            // Children are spaced 1.5 apart starting from -6, so char0 sits at x -6, char4 at 0
            // and char8 at 6.
            var c = Obj("char" + i, carousel, typeof(SpriteRenderer), typeof(CharacterScale));
            c.transform.localPosition = new Vector2(i * 1.5f - 6f, 0);
            c.GetComponent<SpriteRenderer>().sprite = characters[i];
            c.GetComponent<CharacterScale>().scaleSpeed = 6f; // chosen
        }
        var selectBack = UI("Back", charSelect, typeof(Back_Select)).GetComponent<Back_Select>();

        var charSelect2 = Off(Obj("CharSelect2", null));
        // This Spin has both an Image and a Button, so a click needs the image enabled and the
        // button interactable.
        var selectSpin = UI("Spin", charSelect2, typeof(Image), typeof(Button), typeof(SpinMachineSelect)).GetComponent<SpinMachineSelect>();

        var machineFonas = Off(Obj("MachineFonas", null, typeof(Animator)));
        // Machine starts off with Hand, Character, Label, Exit and Back as its children; Halo is
        // switched off as well.
        var machine = Off(Obj("Machine", null, typeof(Animator), typeof(MachineEnd), typeof(machine_hand)));
        var hand = Obj("Hand", machine, typeof(Animator), typeof(UzrasasToggle));
        var character = Obj("Character", machine, typeof(SpriteRenderer));
        var label = Obj("Label", machine, typeof(SpriteRenderer), typeof(Animator));
        var halo = Off(Obj("Halo", machine, typeof(Animator)));
        var exit = Obj("Exit", machine, typeof(ExitMachine)).GetComponent<ExitMachine>();
        var machineBack = Obj("Back", machine, typeof(Back_Machine)).GetComponent<Back_Machine>();
        var mh = machine.GetComponent<machine_hand>();
        // machine_hand's Sprite fields get blank sprites named after the fields; its character
        // list is the shared one.
        Placeholders(mh, typeof(Sprite));
        mh.speed = 2f; // chosen
        mh.hand = hand;
        mh.chars = characters;
        mh.character = character.GetComponent<SpriteRenderer>();
        mh.uzrasas = label.GetComponent<SpriteRenderer>();
        mh.uzrasasAnimator = label.GetComponent<Animator>();
        // UzrasasToggle gets the same label renderer and animator as machine_hand, so both scripts
        // act on one label.
        var ut = hand.GetComponent<UzrasasToggle>();
        Placeholders(ut, typeof(Sprite));
        ut.uzrasas = mh.uzrasas;
        ut.uzrasasAnimator = mh.uzrasasAnimator;
        ut.halo = halo;
        ut.icon = character;
        exit.machine = machine.GetComponent<Animator>();
        exit.fonas = machineFonas.GetComponent<Animator>();
        exit.halo = halo;

        var shopWindow = Off(Obj("ShopWindow", null));
        // Four BuyInApp buttons that differ only by object name.
        foreach (var name in new[] { "NoAds", "Coins1", "Coins2", "Coins3" }) UI(name, shopWindow, typeof(BuyInApp));
        UI("FreeCoins", shopWindow, typeof(Image), typeof(Button), typeof(FreeCoinsShop));
        var shopBack = UI("Back", shopWindow, typeof(Back_Shop)).GetComponent<Back_Shop>();

        var moreWindow = Off(Obj("MoreWindow", null));
        UI("MoreGames", moreWindow, typeof(MoreGames));
        UI("Facebook", moreWindow, typeof(FacebookButton));
        UI("Twitter", moreWindow, typeof(Twitter));
        UI("Youtube", moreWindow, typeof(Youtube));
        var moreBack = UI("Back", moreWindow, typeof(Back_More)).GetComponent<Back_More>();

        // Consent, BatchPopUp and BatchCross are created active.
        var consent = Obj("Consent", null, typeof(consentAwake));
        UI("Ok", consent, typeof(btn_ok));
        UI("MoreInfo", consent, typeof(btn_moreinfo));

        var popUp = Obj("BatchPopUp", null);
        popUp.tag = "BatchPopUp";
        UI("Message", popUp, typeof(Text));
        // Each Close and Download button's popup field points at its own root, BatchPopUp or
        // BatchCross.
        UI("Close", popUp, typeof(BatchPopupClose)).GetComponent<BatchPopupClose>().popup = popUp;
        var cross = Obj("BatchCross", null);
        cross.tag = "BatchCross";
        UI("Close", cross, typeof(BatchPopupClose)).GetComponent<BatchPopupClose>().popup = cross;
        UI("Download", cross, typeof(BatchCrossLink)).GetComponent<BatchCrossLink>().popup = cross;
        UI("Image1", cross, typeof(Image));
        UI("Image2", cross, typeof(Image));
        UI("Message", cross, typeof(Text));

        var ads = Obj("AdsManager", null, typeof(AdsManager), typeof(GoogleIABEventListener), typeof(BatchPlugin), typeof(BatchStart), typeof(AdsTimer));
        var am = ads.GetComponent<AdsManager>();
        var listener = ads.GetComponent<GoogleIABEventListener>();
        // AdsManager and GoogleIABEventListener share one AddCoins animator and one coinsUpdate,
        // so either script's coin reward reaches the same counter.
        am.addcoins = listener.addcoins = addCoins.GetComponent<Animator>();
        am.cns = listener.cns = cu;
        // BatchStart gets the BatchPlugin component from its own object.
        ads.GetComponent<BatchStart>().BatchPlugin = ads.GetComponent<BatchPlugin>();

        // The scripts' fields, wired as in the scene.
        var kc = koala.GetComponent<KoalaControl>();
        // KoalaControl starts disabled, so the screen command lists it under "off:".
        kc.enabled = false;
        kc.gameOverWindow = gameOver;
        kc.ingame = inGame;
        kc.heart = heart;
        kc.score = score;
        kc.tutorial = tutorial;
        kc.tutorialButton = startButton;
        kc.numbers = digits;
        kc.squirrelManager = squirrelManager.GetComponent<SquirrelManager>();
        kc.spC = coinsManager.GetComponent<spawnCoin>();
        kc.jumpSpeed = 10f; // as its comment says
        (kc.climbSpeed, kc.jumpSpeedKoef, kc.yMax, kc.yMin) = (1.5f, 1.02f, 4f, -4f); // chosen
        // The true argument includes inactive children, so all nine KoalaFallEnd scripts get the
        // same two windows.
        foreach (var end in koala.GetComponentsInChildren<KoalaFallEnd>(true)) (end.gameOverWindow, end.inGame) = (gameOver, inGame);

        var pg = play.GetComponent<PlayGame>();
        (pg.mainMenu, pg.inGame, pg.koala, pg.tutorial) = (mainMenu, inGame, koala, tutorial);
        var sg = startButton.GetComponent<StartGame>();
        (sg.tutorial, sg.koala, sg.score, sg.coins, sg.zero) = (tutorial, koala, score, coins, digits[0]);
        var cs = select.GetComponent<CharSelect>();
        (cs.mainMenu, cs.charSelect, cs.charSelect2, cs.coins, cs.koala) = (mainMenu, charSelect, charSelect2, coins, koala);
        var sh = shop.GetComponent<global::Shop>();
        (sh.mainMenu, sh.moreWindow, sh.coins) = (mainMenu, shopWindow, coins);
        (more.GetComponent<More>().mainMenu, more.GetComponent<More>().moreWindow) = (mainMenu, moreWindow);
        (retry.gameOverWindow, retry.koala, retry.inGame) = (gameOver, koala, inGame);
        (back.mainMenu, back.gameOverWindow, back.koala, back.inGame, back.coins) = (mainMenu, gameOver, koala, inGame, coins);
        (selectBack.mainMenu, selectBack.charSelect, selectBack.coins, selectBack.koala, selectBack.charSelect2) = (mainMenu, charSelect, coins, koala, charSelect2);
        (selectSpin.btn_image, selectSpin.charSelectWindow, selectSpin.charSelectWindow2, selectSpin.machineWindow, selectSpin.machineFonas, selectSpin.coins) =
            (selectSpin.GetComponent<Image>(), charSelect, charSelect2, machine, machineFonas, coins);
        (endSpin.btn_image, endSpin.freeCoins, endSpin.button, endSpin.endWindow, endSpin.machineWindow, endSpin.coins, endSpin.koala, endSpin.machineFonas) =
            (endSpin.GetComponent<Image>(), freeCoins, (RectTransform)endSpin.transform, gameOver, machine, coins, koala, machineFonas);
        (freeCoins.spinMachine, freeCoins.rect, freeCoins.img, freeCoins.cns, freeCoins.addcoins) =
            (endSpin, (RectTransform)freeCoins.transform, freeCoins.GetComponent<Image>(), cu, am.addcoins);
        var me = machine.GetComponent<MachineEnd>();
        (me.charSelect, me.charSelect2, me.coins, me.koala, me.machine, me.endWindow) = (charSelect, charSelect2, coins, koala, machine, gameOver);
        (machineBack.charSelect, machineBack.coins, machineBack.koala, machineBack.machine, machineBack.endWindow) = (charSelect, coins, koala, machine, gameOver);
        (shopBack.mainMenu, shopBack.more, shopBack.coins) = (mainMenu, shopWindow, coins);
        (moreBack.mainMenu, moreBack.more) = (mainMenu, moreWindow);

        // The roots are given in this order; an object built here but left out of this call, or
        // not placed under a listed root, stays outside the scene.
        Engine.Load(camera, sounds, ads, squirrelManager, coinsManager, koala, mainMenu, inGame, coins, gameOver,
            charSelect, charSelect2, machineFonas, machine, shopWindow, moreWindow, consent, popUp, cross);
    }

    /// <summary>
    /// A null parent leaves the object as a root; the components are created from the given types
    /// in order.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// Putting RectTransform first makes the object a UI element, and Program's screen command then
    /// prints its anchoredPosition instead of its position.
    /// </summary>
    static GameObject UI(string name, GameObject parent, params Type[] components) =>
        Obj(name, parent, components.Prepend(typeof(RectTransform)).ToArray());

    /// <summary>Saved inactive.</summary>
    static GameObject Off(GameObject go)
    {
        // Returns the same object so Off can wrap Obj inline.
        go.SetActive(false);
        return go;
    }

    static GameObject Digits(GameObject parent, int count)
    {
        // Children are named Digit0 up to Digit(count - 1), each holding only an Image.
        for (int i = 0; i < count; i++) UI("Digit" + i, parent, typeof(Image));
        // Returns the parent itself, so a call can be assigned straight to a field such as
        // ScoreTable.score.
        return parent;
    }

    /// <summary>Fills every field of that type (Sprite or AudioClip) with a blank placeholder named
    /// after the field.</summary>
    static void Placeholders(object script, Type type)
    {
        // GetFields with no flags returns only public fields; the match is on the exact type, so a
        // List<Sprite> field is skipped, and Activator uses the constructor that takes the name.
        foreach (var f in script.GetType().GetFields().Where(f => f.FieldType == type))
            f.SetValue(script, Activator.CreateInstance(type, f.Name));
    }
}
