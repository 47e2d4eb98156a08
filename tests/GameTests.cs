/*
 * Loads the example scene and drives it with typed commands through Scene.Run, capturing
 * everything written to Console so each test can check printed lines and which objects are active.
 * Each test starts from cleared PlayerPrefs, a fixed random seed and a fresh writer. Most tests
 * call Scene.Load and then chain commands such as click, drag, key and wait, and Open reaches a
 * game through the select scene. Parallel runs are turned off because Console output, PlayerPrefs
 * and the static location and instance fields are shared across the whole process.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the scene of example/ and drives it with the typed commands, reading what is printed.
/// </summary>
public class GameTests {
    readonly StringWriter m_out = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own writer, empty
    /// PlayerPrefs and random seed 1, which keeps random choices such as the order of throws the
    /// same from run to run.
    /// </summary>
    public GameTests() {
        Console.SetOut(m_out);
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
    }

    // Runs the commands and returns what they printed.
    string Run(params string[] lines) {
        // Clearing first makes the returned text hold only these commands' output; tests that need
        // the load output read m_out directly instead.
        m_out.GetStringBuilder().Clear();
        foreach (string line in lines) {
            Scene.Run(line);
        }
        return m_out.ToString();
    }

    static bool Shown(string name) {
        // GameObject.Find returns only active objects, so an object that exists but is hidden
        // counts as not shown.
        return GameObject.Find(name) != null;
    }

    // Starts the game and opens a game through the select scene.
    void Open(string game) {
        Scene.Load(SystemLanguage.English);
        // Play enters Game1, Game2 leads from there to the select scene, and the last click picks
        // the game.
        Run("click Play", "click Game2", "click " + game);
    }

    [Fact]
    public void Start_ShowsMenuOnlyAndLoopsMenuMusicWithAds() {
        Scene.Load(SystemLanguage.English);
        // Nothing has been cleared since the constructor, so this holds all the output printed
        // during the load.
        string o = m_out.ToString();
        Assert.True(Shown("Play"));
        Assert.False(Shown("Game") || Shown("LangScreen"));
        Assert.Contains("analytics: Start", o);
        Assert.Contains("ads: banner init", o);
        Assert.Contains("ads: interstitial init", o);
        Assert.Contains("play music sound27", o);
        Assert.True(C_Sound.instance.mh_audioAction3.loop);
    }

    [Fact]
    public void Start_StoredAdmobZeroLeavesAdsUninitialised() {
        PlayerPrefs.SetInt("admob", 0);
        Scene.Load(SystemLanguage.English);
        // No printed line may contain "init" at all, which covers both the banner and the
        // interstitial.
        Assert.DoesNotContain("init", m_out.ToString());
    }

    [Theory]
    [InlineData(SystemLanguage.Russian, "RUS")]
    [InlineData(SystemLanguage.Ukrainian, "RUS")]
    [InlineData(SystemLanguage.German, "ENG")]
    public void Start_VoiceFollowsDeviceLanguage(SystemLanguage device, string voice) {
        Scene.Load(device);
        // Russian and Ukrainian devices both get the RUS voice, and German falls back to ENG.
        Assert.Contains("play voice " + voice + "_voice4", Run("click Play"));
    }

    [Fact]
    public void Play_OpensGame1() {
        Scene.Load(SystemLanguage.English);
        string o = Run("click Play");
        Assert.True(Shown("Game1Scene"));
        Assert.False(Shown("MenuScreen"));
        Assert.Equal(C_Enums.me_typeLocation.Game1, C_Menu.m_typeLocation);
        Assert.Contains("ads: banner RightTop", o);
        Assert.Contains("stop music", o);
        Assert.Contains("ads: interstitial load", o);
        Assert.Contains("analytics: Scene1", o);
    }

    [Fact]
    public void SoundOn_MutesEverythingUntilTurnedOnAgain() {
        Scene.Load(SystemLanguage.English);
        Assert.Contains("pause music", Run("click SoundOn"));
        Assert.Same(C_Sound.instance.m_vikl, C_Sound.instance.mh_sprRend.sprite);
        // With sound off, no line containing "play" appears while opening a game, waiting and
        // pressing Escape twice to get back to the menu.
        Assert.DoesNotContain("play", Run("click Play", "wait 3", "key Escape", "key Escape"));

        Assert.Contains("play music sound27", Run("click SoundOn"));
        Assert.Same(C_Sound.instance.m_vkl, C_Sound.instance.mh_sprRend.sprite);
    }

    [Fact]
    public void Lang_ChosenLanguageSpeaksAndMenuReturns() {
        Scene.Load(SystemLanguage.English);
        Run("click Lang");
        Assert.Equal(C_Enums.me_typeLocation.Lang, C_Menu.m_typeLocation);
        Run("click FRA");
        Assert.False(Shown("LangScreen"));
        Assert.Equal(C_Enums.me_typeLocation.Menu, C_Menu.m_typeLocation);
        Assert.Contains("play voice FRA_voice4", Run("click Play"));
    }

    [Fact]
    public void StoreButtons_OpenThreeLinks() {
        Scene.Load(SystemLanguage.English);
        string o = Run("click Like", "click MoreGame", "click Buy");
        Assert.Equal(3, o.Split('\n').Where(l => l.StartsWith("open market://")).Distinct().Count());
    }

    [Fact]
    public void Program_ReportsMistypedCommandsAndEndsAtExit() {
        // The input has an unknown verb, a name that is not shown and a drag with a non-numeric
        // coordinate, then Exit; the final click Play must never run, which the missing Scene1
        // line confirms.
        Console.SetIn(new StringReader("jump\nclick Nobody\ndrag Play x 1\nclick Exit\nclick Play\n"));
        Scene.Main(new[] { "English" });
        string o = m_out.ToString();
        Assert.Contains("unknown command: jump", o);
        Assert.Contains("nothing named Nobody is shown", o);
        Assert.Contains("unknown command: drag Play x 1", o);
        Assert.Contains("analytics: Exit", o);
        Assert.Contains("quit", o);
        Assert.DoesNotContain("Scene1", o);
    }

    [Fact]
    public void Game1_RightDropStaysWrongDropGoesBackToItsSlot() {
        Scene.Load(SystemLanguage.English);
        Run("click Play");
        C_Item hat = C_Game1.instance.ml_item[0];
        C_Item scarf = C_Game1.instance.ml_item[1];
        // Slot 0 in ml_point is the hat's starting place.
        Assert.Equal(C_Game1.instance.ml_point[0].position, hat.transform.position);

        // A drop at (0.3, 2.2) lands near the target and snaps to (0, 2, 0); once m_isSet is true,
        // the later drag to (5, 5) leaves it there.
        string o = Run("drag Hat 0.3 2.2");
        Assert.True(hat.m_isSet);
        Assert.Equal(new Vector3(0, 2, 0), hat.transform.position);
        Assert.Contains("anim Elephant joy True", o);
        Assert.Contains("play effects sound16", o);
        Run("drag Hat 5 5");
        Assert.Equal(new Vector3(0, 2, 0), hat.transform.position);

        // A drop at (4, 0) misses, and after three seconds the scarf is back on slot 1 and still
        // unset.
        o = Run("drag Scarf 4 0", "wait 3");
        Assert.False(scarf.m_isSet);
        Assert.Equal(C_Game1.instance.ml_point[1].position, scarf.transform.position);
        Assert.Contains("anim Elephant wrong True", o);
        Assert.Contains("play effects sound17", o);
    }

    [Fact]
    public void Game2_ButtonOpensItsGameAndEscapeLeadsBackToMenu() {
        Open("Game3");
        Assert.True(Shown("Game3Scene"));
        Assert.Equal(C_Enums.me_typeLocation.Game3, C_Menu.m_typeLocation);

        // The first Escape only goes back to the Game2 select scene, and the second returns to the
        // menu and restarts its music.
        Run("key Escape");
        Assert.Equal(C_Enums.me_typeLocation.Game2, C_Menu.m_typeLocation);
        Assert.Contains("play music sound27", Run("key Escape"));
        Assert.True(Shown("MenuScreen"));
        Assert.False(Shown("Game"));
    }

    [Fact]
    public void Game3_LiftsAnItemAndIgnoresTapsWhileLifting() {
        Open("Game3");
        // The tap on Pers comes while the item is being lifted, so no lifting_pers animation
        // starts; the voice line is voice10 or voice11.
        string o = Run("click Item", "click Pers", "wait 1.5");
        Assert.True(Shown("Item_lifted"));
        Assert.False(Shown("Item"));
        Assert.True(Shown("Pers"));
        Assert.Contains("anim Dog lifting_item True", o);
        Assert.Contains("play effects sound6", o);
        Assert.Matches("play voice ENG_voice1[01]", o);
        Assert.DoesNotContain("lifting_pers True", o);

        // Five seconds after the first tap the lift has finished, so a tap on Pers is accepted.
        Assert.Contains("anim Dog lifting_pers True", Run("wait 3.5", "click Pers"));
    }

    [Fact]
    public void Game3_ItemsAreBackAfterLeavingAndEnteringAgain() {
        Open("Game3");
        Run("click Item", "key Escape", "click Game3");
        Assert.True(Shown("Item"));
        Assert.False(Shown("Item_lifted"));
        // Leaving and entering again puts Item back on the ground at (-4, 0, 0).
        Assert.Equal(new Vector3(-4, 0, 0), GameObject.Find("Item").transform.position);
    }

    // Waits for a throw of the wanted kind, knocking the others away.
    C_ItemJungler Flying(bool ball) {
        // At most 300 steps of 0.1 s, about 30 simulated seconds; each step takes the first active
        // pulled object, balls before other items, and knocks it away by clicking it if it is the
        // wrong kind.
        for (int i = 0; i < 300; i++) {
            Run("wait 0.1");
            C_ItemJungler item = C_Game4.instance.ml_ball.Concat(C_Game4.instance.ml_item)
                .FirstOrDefault(it => it.m_isPull && it.gameObject.activeSelf);
            if (item != null && (item.m_typeItem == C_Enums.me_itemJungler.Ball) == ball) return item;
            if (item != null) Run("click " + item.name);
        }
        throw new Exception("no throw");
    }

    [Fact]
    public void Game4_CaughtBallShowsOnElephantAndNextBallMovesOn() {
        Open("Game4");
        C_ItemJungler ball = Flying(true);
        // With seed 1 the first ball thrown is Ball1, and a catch moves m_NextBall on to 2.
        Assert.Equal("Ball1", ball.name);
        string o = Run("wait 2.5");
        Assert.True(ball.m_ball.activeSelf);
        Assert.Contains("anim Elephant catch True", o);
        Assert.Equal(2, C_Game4.instance.m_NextBall);
        Assert.Equal("Ball2", Flying(true).name);
    }

    [Fact]
    public void Game4_OtherItemArrivingDropsCaughtBalls() {
        Open("Game4");
        C_ItemJungler ball = Flying(true);
        Run("wait 2.5");
        Flying(false);
        string o = Run("wait 2.5");
        // A non-ball landing makes the elephant drop its balls and sets m_NextBall back to 1.
        Assert.False(ball.m_ball.activeSelf);
        Assert.Contains("anim Elephant lose True", o);
        Assert.Equal(1, C_Game4.instance.m_NextBall);
    }

    [Fact]
    public void Game4_TapKnocksAFlyingItemAway() {
        Open("Game4");
        C_ItemJungler item = Flying(false);
        string o = Run("click " + item.name);
        Assert.False(item.gameObject.activeSelf);
        Assert.Contains("play effects sound11", o);
        // A knocked-away item never lands, so no lose animation follows within 1.5 s.
        Assert.DoesNotContain("lose", Run("wait 1.5"));
    }

    [Fact]
    public void Game5_PickDragAndTakeThePhoto() {
        Open("Game5");
        // The five-second wait lets the intro finish, since taps before it are not taken.
        Run("wait 5", "click Girl");
        Assert.True(Shown("Girl_dress") && Shown("DressScene"));
        Assert.False(Shown("ChooseScene"));
        C_Item cap = C_Game5.instance.ml_item[0];
        Vector3 start = cap.transform.position;
        Run("drag Cap 1 1");
        // A dragged item stays wherever it is dropped in this game.
        Assert.Equal(new Vector3(1, 1, 0), cap.transform.position);

        Run("click Photo", "wait 1.7");
        Assert.True(Shown("Frame"));
        // A second Photo tap while the frame is up starts no new zoom, and after four more seconds
        // the frame is gone and the cap is back at its start.
        Assert.DoesNotContain("zoom_foto", Run("click Photo"));
        Run("wait 4");
        Assert.False(Shown("Frame"));
        Assert.Equal(start, cap.transform.position);
    }

    [Fact]
    public void Game5_EscapeWaitsForIntroAndPhotoThenRestartsOrLeaves() {
        Open("Game5");
        // Escape during the intro is ignored, and so is Escape while the photo is playing.
        Run("key Escape");
        Assert.Equal(C_Enums.me_typeLocation.Game5, C_Menu.m_typeLocation);
        Run("wait 5", "click Girl", "click Photo", "key Escape");
        Assert.True(Shown("DressScene"));

        Run("wait 7", "key Escape");
        Assert.True(Shown("ChooseScene"));
        Assert.False(Shown("DressScene"));
        Run("wait 5", "key Escape");
        Assert.Equal(C_Enums.me_typeLocation.Game2, C_Menu.m_typeLocation);
    }

    [Fact]
    public void Game6_LiftsOneItemForItsClipLength() {
        Open("Game6");
        // Taps in the first five seconds are ignored, so nothing is lifted yet.
        Run("click Dumbbell");
        Assert.False(Shown("Dumbbell_lifted"));

        string o = Run("wait 5", "click Dumbbell", "click Barbell");
        Assert.True(Shown("Dumbbell_lifted"));
        Assert.False(Shown("Dumbbell"));
        Assert.Contains("anim Pedro Dumbbell True", o);
        Assert.DoesNotContain("Barbell", o);
        // The lift lasts about two seconds: still shown at 1.9 s, gone by 2.1 s, with the dumbbell
        // back on the floor by 2.4 s.
        Run("wait 1.9");
        Assert.True(Shown("Dumbbell_lifted"));
        Run("wait 0.2");
        Assert.False(Shown("Dumbbell_lifted"));
        Run("wait 0.3");
        Assert.True(Shown("Dumbbell"));

        Run("key Escape");
        Assert.Equal(C_Enums.me_typeLocation.Game2, C_Menu.m_typeLocation);
    }
}
