/*
 * Drives whole scenes of the game through the HostTest harness, one test per job, and checks what
 * a player would see. Start loads a scene, optionally seeding PlayerPrefs from name/value pairs.
 * Do then runs script commands such as wait, call, key, move, trigger, gui, set and show, and
 * returns their output: "scene X" when a scene loads, "quit" on quitting, a call's return value,
 * or empty text. Assertions read the resulting state through Find, Named, Get and Animator. Catch
 * and Throw are shared steps that put the ball in Teammate 1's hands and send it off. Waits add up
 * within a test, so each timed check depends on every wait before it.
 */
using System;
using System.Linq;
using System.Reflection;
using SuperBlur;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of shared/JOBS.md, each started as the host starts it.
/// </summary>
public class JobTests : HostTest
{
    [Fact]
    public void J01_LoginSavesTheLanguageAndOpensTheMenu()
    {
        // LANG is the only locale input given here, and the finally clears it so later tests do
        // not inherit an English locale.
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        try { Start(); }
        finally { Environment.SetEnvironmentVariable("LANG", null); }
        Assert.Equal("en", PlayerPrefs.GetString("LanguagePrefs"));
        Assert.Equal("LOADING", Get("loaderText", "Text.text"));

        // Empty output after 2.1 seconds means no scene has loaded yet, while the loader text has
        // switched from the word to a percentage.
        Assert.Equal("", Do("wait 2.1"));
        Assert.Matches("^\\d+%$", Get("loaderText", "Text.text"));
        // The bar's x scale must equal the shown percentage over 100, to two decimals; for
        // example, "45%" must give a scale of 0.45.
        Assert.Equal(int.Parse(Get("loaderText", "Text.text").TrimEnd('%')) / 100f, Find<Image>("LoadingBar").rectTransform.localScale.x, 2);

        // Signing out hides both the intro and error canvases, and reloading the scene brings back
        // only the intro canvas.
        Do("call Login LoginHandler.SignOut");
        Assert.False(Find<Canvas>("IntroUI").enabled || Find<Canvas>("ErrorUI").enabled);
        Do("call Login LoginHandler.ReloadCurrentScene");
        Assert.True(Find<Canvas>("IntroUI").enabled && !Find<Canvas>("ErrorUI").enabled);
        // Escape reports "quit" within one short step, yet a main menu load still follows one
        // second later.
        Assert.Equal("quit", Do("key Escape", "wait 0.04"));
        Assert.Equal("scene MainMenu", Do("wait 1"));
    }

    [Fact]
    public void J02_StartButtonLeavesOnlyTheReturningUserCanvas()
    {
        // Pressing the start button must leave the returning-user canvas as the only one of these
        // four enabled.
        Start();
        Do("call StartButton Button.Press");
        Assert.Equal(new[] { false, true, false, false }, new[] { "IntroUI", "AlreadyHaveUser", "LoginUI", "CreateUser" }.Select(n => Find<Canvas>(n).enabled));
    }

    [Fact]
    public void J03_MainMenu()
    {
        // Seeding the wallet key with 42 must show up unchanged as the score text, with the lobby
        // and its camera active instead of the main camera.
        Start("MainMenu", ("Carteira", 42));
        var click = Find<AudioSource>("Settings");
        Assert.Equal("Jogar", Get("startButtonText", "Text.text"));
        Assert.Equal("42", Get("userScoreText", "Text.text"));
        Assert.True(Host.Find("Lobby").activeSelf && Host.Find("LobbyCamera").activeSelf && !Named("MainCamera")[0].activeSelf);
        Assert.False(click.isPlaying);

        // Opening a submenu plays the click sound, leaves exactly one enabled canvas in the scene,
        // and swaps the lobby camera back for the main camera.
        Do("call Settings Settings.SetMenu teamCategoryMenu");
        Assert.True(click.isPlaying);
        Assert.Equal(new[] { "teamCategoryMenu" }, Engine.Objects.Where(o => o.GetComponent<Canvas>()?.enabled == true).Select(o => o.name));
        Assert.True(!Named("Lobby")[0].activeSelf && !Named("LobbyCamera")[0].activeSelf && Host.Find("MainCamera").activeSelf);

        // Switching the language must relabel the start button immediately and persist the choice
        // under the language key.
        Do("call Settings Settings.SetLanguage en");
        Assert.Equal("Play", Get("startButtonText", "Text.text"));
        Assert.Equal("en", PlayerPrefs.GetString("LanguagePrefs"));
        // Category 2 shows the mixed-team button in place of the other category's button.
        Do("call Settings Settings.SetTeamCategory 2");
        Assert.True(Host.Find("mixTeamButton").activeSelf && !Named("boysNGirlsTeamButton")[0].activeSelf);
        // The team choice is saved as an int, and the locked-level text becomes visible.
        Do("call Settings Settings.SetTeamSelection 3", "call Settings Settings.LevelLocked");
        Assert.Equal(3, PlayerPrefs.GetInt("TeamPlayerPrefs"));
        Assert.True(Find<Text>("levelLockedText").enabled);
        Assert.Equal("quit", Do("key Escape", "wait 0.04"));
        // Choosing a level saves it and loads the loading scene after half a second.
        Do("call Settings Settings.SetLevel 2");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelPrefs"));
        Assert.Equal("scene Loading", Do("wait 0.5"));
    }

    [Fact]
    public void J04_GraphicsMenuShowsAndSetsTheQualityLevel()
    {
        Start("MainMenu");
        // The menu draws through immediate-mode GUI, so the test counts four GUI buttons and reads
        // the private myPosition field by reflection to check that the drawn area's right edge
        // stays within the screen width.
        Do("call Settings Settings.SetMenu resolutionMenu", "wait 0.04");
        Assert.Equal("BAIXA", Get("graphicsText", "Text.text"));
        Assert.Equal(4, Engine.GuiButtons);
        var area = (Rect)typeof(Settings).GetField("myPosition", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Find<Settings>("Settings"));
        Assert.InRange(area.x + area.width, 0f, Screen.width);
        // Pressing GUI button 2 sets quality level 2 at once, while the label only changes a frame
        // later, hence the extra wait.
        Do("gui 2", "wait 0.04");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Do("wait 0.04");
        Assert.Equal("ALTA", Get("graphicsText", "Text.text"));
    }

    [Fact]
    public void J05_LobbyShowsOneModel()
    {
        // Of all the objects whose names start with "Model ", exactly one may be active in the
        // lobby.
        Start("MainMenu");
        Assert.Single(Named("Model "), m => m.activeSelf);
    }

    [Fact]
    public void J06_ShopTakesCoinsAndSavesTheItems()
    {
        // Starting from 100 coins, gold 1 at 30 and speed 2 at 50 both succeed and leave 100 − 30
        // − 50 = 20. A 21-coin purchase is then refused, and the wallet stays at 20.
        Start("MainMenu", ("Carteira", 100));
        Assert.Equal("True", Do("call SaveManager SaveManager.buyGold 1 30"));
        Assert.Equal("True", Do("call SaveManager SaveManager.buySpeed 2 50"));
        Assert.Equal(20, PlayerPrefs.GetInt("Carteira"));
        Assert.Equal("20", Get("userScoreText", "Text.text"));
        Assert.Equal("False", Do("call SaveManager SaveManager.buyGold 3 21"));
        Assert.Equal(20, PlayerPrefs.GetInt("Carteira"));
        // The saved XML must already hold the owned-gold value after the purchases.
        Assert.Contains("<goldOwned>7</goldOwned>", PlayerPrefs.GetString("save"));

        // unlockGold 3 is followed by Load, so the reloaded state must drop item 3, while the
        // purchased items 1 and 2 survive as owned.
        Do("call SaveManager SaveManager.unlockGold 3", "call SaveManager SaveManager.Load");
        Assert.Equal("True True False", Do("call SaveManager SaveManager.isGoldOwned 1", "call SaveManager SaveManager.isSpeedOwned 2", "call SaveManager SaveManager.isGoldOwned 3").Replace("\n", " "));
        // Resetting deletes the save key entirely rather than writing an empty state.
        Do("call SaveManager SaveManager.ResetSave");
        Assert.False(PlayerPrefs.HasKey("save"));
    }

    [Fact]
    public void J07_LoadingScreenShowsTheNextSplashAndOpensTheLevel()
    {
        // A splash counter of 0 shows the second of the three splash canvases and advances the
        // stored counter to 1. Level 2 leads to the Riolloween scene.
        Start("Loading", ("SplashPrefs", 0), ("LevelPrefs", 2), ("LanguagePrefs", "en"));
        Assert.Equal(new[] { false, true, false }, Named("Splash ").Select(c => c.GetComponent<Canvas>().enabled));
        Assert.Equal(1, PlayerPrefs.GetInt("SplashPrefs"));
        Assert.Equal("LOADING...", Get("LoadingText 2", "Text.text"));
        Assert.True(Find<Text>("Tip 2").enabled && !Find<Text>("Dica 2").enabled);
        // The level loads between 2.8 and 3.0 seconds, not before.
        Assert.Equal("", Do("wait 2.8"));
        Assert.Equal("scene Riolloween", Do("wait 0.2"));
    }

    [Fact]
    public void J08_MatchClockAndEndScreen()
    {
        // The match UI stays hidden until about 2.2 seconds in. The A button then slides up from
        // below, so it sits between −299 and 39 partway through and reaches 40 one second later.
        Start("Rio", ("LanguagePrefs", "en"));
        Assert.False(Find<Canvas>("UI").enabled);
        Do("wait 2.2");
        Assert.True(Find<Canvas>("UI").enabled);
        Assert.InRange(Host.Find("AButton").transform.localPosition.y, -299f, 39f);
        Do("wait 1");
        Assert.Equal(40f, Host.Find("AButton").transform.localPosition.y);

        // With a player score of 3 and a bonus of 2, roughly 55 seconds into the match the clock
        // shows under ten seconds left. After ten more it reads FINISH!, the result panel reports
        // a 3x0 win with +2 coins, and the wallet grows by those 2 coins.
        Do("call Ball ScoreController.SetScorePlayer 3", "call Ball BonusScoreController.AddBonusScore 2", "wait 52");
        Assert.Matches("^0:0\\d$", Get("CountdownText", "Text.text"));
        Do("wait 10");
        Assert.Equal("FINISH!", Get("CountdownText", "Text.text"));
        Assert.Contains("AfterMatch: YOU WON! | +2 Coins | 3x0", Do("show"));
        Assert.Equal(2, PlayerPrefs.GetInt("Carteira"));
        // The restart and menu buttons stay hidden right after the end and appear within the next
        // 5 seconds.
        Assert.False(Named("RestartButton")[0].activeSelf);
        Do("wait 5");
        Assert.True(Host.Find("RestartButton").activeSelf && Host.Find("MainMenuButton").activeSelf);
        // Restart reloads the same scene, while Exit loads the main menu at once, with no wait.
        Assert.Equal("scene Rio", Do("call RestartButton Button.Press", "wait 0.5"));
        Assert.Equal("scene MainMenu", Do("call GameManager CountdownTimer.Exit"));
    }

    [Fact]
    public void J09_StartCountdownCountsToGo()
    {
        // The loop samples the countdown text about every 1/30 second for roughly 4 seconds and
        // keeps only changes. The sequence must be exactly 3, 2, 1, VAI!, after which the text's
        // object is hidden.
        Start("Rio");
        var text = Find<Text>("CountText");
        var shown = new[] { text.text }.ToList();
        for (int i = 0; i < 120; i++)
        {
            Do("wait 0.0333");
            if (shown.Last() != text.text)
                shown.Add(text.text);
        }
        Assert.Equal(new[] { "3", "2", "1", "VAI!" }, shown);
        Assert.False(text.gameObject.activeInHierarchy);
    }

    [Fact]
    public void J10_TeamsTakeTheirPlaces()
    {
        Start("Rio");
        Assert.Equal("TRETA", Get("PlayerTeam", "Text.text"));
        Assert.Equal("The QUEENS", Get("OpponentTeam", "Text.text"));
        // "Teammate " and "Opponent " are both 9 characters long, so name[9..] is the number; with
        // the default team, odd numbers play for the player and even numbers for the opponent.
        Assert.Equal(new[] { 1, 3, 5, 7 }, Named("Teammate ").Where(o => o.activeSelf).Select(o => int.Parse(o.name[9..])));
        Assert.Equal(new[] { 2, 4, 6, 8 }, Named("Opponent ").Where(o => o.activeSelf).Select(o => int.Parse(o.name[9..])));
        Assert.Equal("Teammate 1", GameObject.FindWithTag("Player").name);
    }

    [Fact]
    public void J11_PlayerControls()
    {
        Start("Rio");
        // Horizontal positive sets Turn to 1 and vertical negative sets Walk to −1; the player
        // moves between steps so that the next checks start from known positions.
        Do("call Horizontal MobileController.SetAxisPositiveState", "call Vertical MobileController.SetAxisNegativeState", "wait 0.04");
        Assert.Equal((1f, -1f), (Animator("Teammate 1", "Turn"), Animator("Teammate 1", "Walk")));
        Do("call Vertical MobileController.SetAxisPositiveState", "move \"Teammate 1\" -7 0 -0.5", "wait 0.04");
        Assert.Equal(-1f, Animator("Teammate 1", "Walk"));
        Do("call Vertical MobileController.SetAxisNeutralState", "call Horizontal MobileController.SetAxisNeutralState", "move \"Teammate 1\" -7 0 -5", "wait 0.04");

        // With the ball at a distance, the A button makes the player walk toward it. Close enough,
        // it raises Keeper, and catching clears Keeper and parents the ball to EmptyBall.
        Do("call AButton MobileController.SetButtonState", "wait 0.04");
        Assert.Equal(1f, Animator("Teammate 1", "Walk"));
        Do("move \"Teammate 1\" -7 0 -3.5", "wait 0.1");
        Assert.Equal(1f, Animator("Teammate 1", "Keeper"));
        Do("call \"Teammate 1\" PlayerController.CatchBall", "wait 0.1");
        Assert.Equal(0f, Animator("Teammate 1", "Keeper"));
        Assert.Same(Named("EmptyBall")[0], Find<BallController>("Ball").ParentBall);

        // Pressing A while holding the ball starts the throw animation and disables the joystick
        // until ThrowBall runs. ThrowBall re-enables the joystick and launches the ball with force
        // 1000.
        Do("call AButton MobileController.SetButtonState", "wait 0.04");
        Assert.Equal(1f, Animator("Teammate 1", "Throw"));
        Assert.False(Find<UnityStandardAssets.CrossPlatformInput.MobileControlRig>("Joystick").enabled);
        Do("call \"Teammate 1\" PlayerController.ThrowBall");
        Assert.True(Find<UnityStandardAssets.CrossPlatformInput.MobileControlRig>("Joystick").enabled);
        Assert.Equal(1000f, Find<BallController>("Ball").Force);
        Assert.True(Find<BallController>("Ball").hasBeenThrown);

        // The B button raises Roll while held, and ExitRollState lowers it again.
        Do("call BButton MobileController.SetRollState", "wait 0.04");
        Assert.Equal(1f, Animator("Teammate 1", "Roll"));
        Do("call BButton MobileController.ExitRollState");
        Assert.Equal(0f, Animator("Teammate 1", "Roll"));
    }

    [Fact]
    public void J12_BallFollowsItsHolderAndLeavesFromTheShooter()
    {
        Start("Rio");
        var ball = Find<BallController>("Ball");
        // While the ball is held, it sits exactly on the EmptyBall anchor even after the holder
        // moves.
        Catch();
        Do("move \"Teammate 1\" -3 0 -6", "wait 0.04");
        Assert.Equal(Named("EmptyBall")[0].transform.position, ball.transform.position);
        // A thrown ball starts at the Shooter child's position and rotation, with gravity on and a
        // speed of 20.
        Throw();
        var shooter = Host.Find("Teammate 1").transform.Find("Shooter");
        Assert.Equal(shooter.position, ball.transform.position);
        Assert.Equal(shooter.rotation, ball.transform.rotation);
        Assert.True(ball.RigidBodyBall.useGravity);
        Assert.Equal(20f, ball.RigidBodyBall.velocity.magnitude, 3);

        // The ball is placed near Opponent 4, who catches it. The return throw must change the
        // ball's velocity by a vector of magnitude 24.
        Do("move Ball -1 0.1 5", "wait 0.04", "move \"Opponent 4\" -1 0 5.5", "call \"Opponent 4\" OpponentBackController.CatchBallOponnent", "wait 0.04");
        var before = ball.RigidBodyBall.velocity;
        Do("call \"Opponent 4\" OpponentBackController.ThrowBallOponnent");
        Assert.Equal(24f, (ball.RigidBodyBall.velocity - before).magnitude, 3);
    }

    [Fact]
    public void J13_HitsScore()
    {
        Start("Rio");
        Catch();
        Throw();
        // Two opponents touched by the same throw score only one point. The single hit adds 35 to
        // the special bar, shows the hit canvas for about 2 seconds, and spawns a coin at
        // CoinPoint 2.
        Do("trigger \"Opponent 2\" Ball", "trigger \"Opponent 4\" Ball");
        Assert.Equal("1", Get("ScorePlayer", "Text.text"));
        Assert.Equal(35f, Find<SpecialBar>("Ball").curBar);
        Assert.True(Find<Canvas>("HitCanvas").enabled);
        Assert.Equal(Host.Find("CoinPoint 2").transform.position, Host.Find("Coin(Clone)").transform.position);
        Do("wait 2.1");
        Assert.False(Find<Canvas>("HitCanvas").enabled);

        // A bonus of 4 is set first, and an opponent's throw then hits Teammate 1. The hit must
        // score for the opponent, empty the special bar, reset the bonus to 0, and move the main
        // camera, which is compared before and after the hit.
        Do("call Ball BonusScoreController.AddBonusScore 4", "move Ball -1 0.1 5", "wait 0.04", "call \"Opponent 4\" OpponentBackController.CatchBallOponnent",
            "wait 0.04", "call \"Opponent 4\" OpponentBackController.ThrowBallOponnent", "wait 0.04");
        var camera = Host.Find("Main Camera").transform.localPosition;
        Do("trigger \"Teammate 1\" Ball");
        Assert.Equal("1", Get("ScoreOpponent", "Text.text"));
        Assert.Equal(0f, Find<SpecialBar>("Ball").curBar);
        Assert.Equal("0", Get("BonusScore", "Text.text"));
        Assert.NotEqual(camera, Host.Find("Main Camera").transform.localPosition);
    }

    [Fact]
    public void J14_CoinsAddToTheBonus()
    {
        Start("Rio");
        Catch();
        Throw();
        // Hitting Opponent 6 drops a coin at CoinPoint 2. Touching it with Teammate 1 adds 1 to
        // the bonus, and the coin is gone within 0.4 seconds.
        Do("trigger \"Opponent 6\" Ball");
        Assert.Equal(Host.Find("CoinPoint 2").transform.position, Host.Find("Coin(Clone)").transform.position);
        Do("wait 0.04", "trigger Coin(Clone) \"Teammate 1\"");
        Assert.Equal("1", Get("BonusScore", "Text.text"));
        Do("wait 0.4");
        Assert.Empty(Named("Coin(Clone)"));

        Catch();
        Throw();
        // When the hit opponent gets hold of the ball before the coin is collected, no coin is
        // left behind.
        Do("trigger \"Opponent 8\" Ball");
        Do("move Ball 7 0.1 5", "wait 0.04", "call \"Opponent 8\" OpponentBackController.CatchBallOponnent", "wait 0.04",
            "call \"Opponent 8\" OpponentBackController.ThrowBallOponnent");
        Assert.Empty(Named("Coin(Clone)"));
    }

    [Fact]
    public void J15_OpponentsFetchAndThrowTheBall()
    {
        Start("Rio");
        // The ball rises and then lands on the opponents' side near Opponent 4, which tags it
        // OpponentSorted and sets takeBall.
        Do("move Ball 0 1 3", "wait 0.04", "move Ball 0 0.1 5", "wait 0.04");
        Assert.Equal("OpponentSorted", Host.Find("Opponent 4").tag);
        Assert.True(Find<OpponentBackController>("Opponent 4").takeBall);
        // After catching, the opponent has not thrown by 7.9 seconds but has started throwing by
        // 15.1. The throw restores the plain Opponent tag and marks the ball as thrown.
        Do("call \"Opponent 4\" OpponentBackController.CatchBallOponnent", "wait 7.9");
        Assert.Equal(0f, Animator("Opponent 4", "Throw"));
        Do("wait 7.2");
        Assert.Equal(1f, Animator("Opponent 4", "Throw"));
        Do("call \"Opponent 4\" OpponentBackController.ThrowBallOponnent");
        Assert.Equal("Opponent", Host.Find("Opponent 4").tag);
        Assert.True(Find<BallController>("Ball").hasBeenThrown);

        // Once the player holds the ball, Opponent 2 backs off with Walk at −1, while Opponent 8,
        // moved to a corner, stands still and turns at 0.2.
        Do("move Ball -7 0.1 -3", "wait 0.04");
        Catch();
        Do("move \"Opponent 8\" 9.5 0 9", "wait 0.04");
        Assert.Equal(-1f, Animator("Opponent 2", "Walk"));
        Assert.Equal(0f, Animator("Opponent 8", "Walk"));
        Assert.Equal(0.2f, Animator("Opponent 8", "Turn"));
    }

    [Fact]
    public void J16_NearestTeammateBecomesThePlayer()
    {
        Start("Rio");
        // A ball landing nearest Teammate 5 hands it the Player tag, PlayerController, the
        // "player" animator controller and the camera target. Teammate 1 drops back to Partner
        // with PartnerController.
        Do("move Ball 0 1 0", "wait 0.04", "move Ball 1 0.1 -3", "wait 0.04");
        Assert.Equal("Player", Host.Find("Teammate 5").tag);
        Assert.True(Find<PlayerController>("Teammate 5").enabled && !Find<PartnerController>("Teammate 5").enabled);
        Assert.Equal("player", Find<Animator>("Teammate 5").runtimeAnimatorController.name);
        Assert.Same(Host.Find("Teammate 5").transform.Find("Target"), Find<SmoothDumpCamera>("Main Camera").target);
        Assert.Equal("Partner", Host.Find("Teammate 1").tag);
        Assert.True(!Find<PlayerController>("Teammate 1").enabled && Find<PartnerController>("Teammate 1").enabled);

        // While an opponent holds the ball, the partner Teammate 1 backs away with Walk at −1.
        Do("move Ball 3 0.1 5", "wait 0.04", "call \"Opponent 6\" OpponentBackController.CatchBallOponnent", "wait 0.04");
        Assert.Equal(-1f, Animator("Teammate 1", "Walk"));
    }

    [Fact]
    public void J17_SpecialThrow()
    {
        Start("Rio");
        // Three increments fill the bar, which lights the glow and arms the special throw.
        for (int i = 0; i < 3; i++)
            Do("call Ball SpecialBar.incSpecial");
        Assert.True(Find<Image>("barGlow").enabled && Find<BallController>("Ball").isThrowSpecial);
        // An opponent placed in front becomes the sensor's target. The ball stores that position
        // as its special target, and the special camera sits at the player's position plus (0, 3,
        // −5).
        Do("move \"Opponent 6\" -1 0 -2", "wait 0.04");
        Assert.Equal("Opponent 6", Find<SpecialSensor>("Teammate 1").target.name);
        Assert.Equal(new Vector3(-1f, 0f, -2f), Find<BallController>("Ball").Specialtarget);
        Assert.Equal(Host.Find("Teammate 1").transform.position + new Vector3(0f, 3f, -5f), Host.Find("Special Camera").transform.position);

        Catch();
        Throw();
        // A special throw uses force 1500 instead of 1000, tracks the target, and spends the whole
        // bar. It reaches within 0.1 of the target by 0.4 seconds and stops tracking by 0.6.
        Assert.Equal(1500f, Find<BallController>("Ball").Force);
        Assert.True(Find<BallController>("Ball").isTracking);
        Assert.Equal(0f, Find<SpecialBar>("Ball").curBar);
        Assert.False(Find<Image>("barGlow").enabled || Find<BallController>("Ball").isThrowSpecial);
        Do("wait 0.4");
        Assert.True(Vector3.Distance(Host.Find("Ball").transform.position, new Vector3(-1f, 0f, -2f)) < 0.1f);
        Do("wait 0.2");
        Assert.False(Find<BallController>("Ball").isTracking);
    }

    [Fact]
    public void J18_PowerUps()
    {
        Start("Rio");
        // With the other two types disabled, two spawn calls must still leave only one object
        // tagged Special, and it is SlowMo.
        Do("call SpawningSystem SpawningController.SetSuperSpeed false", "call SpawningSystem SpawningController.SetSpecialThrow false",
            "call SpawningSystem SpawningController.specialSpawn", "call SpawningSystem SpawningController.specialSpawn");
        Assert.Single(GameObject.FindGameObjectsWithTag("Special"));
        Do("trigger SlowMo(Clone) \"Teammate 1\"", "wait 0.1");
        // SlowMo sets the time scale to 0.3, the player's Speed to 3.3 and the music pitch to 0.3.
        // After 9.7 seconds of waits it still holds, and after 10.2 it has returned to 1.
        Assert.Equal((0.3f, 3.3f, 0.3f), (Time.timeScale, Animator("Teammate 1", "Speed"), Find<AudioSource>("Music").pitch));
        Do("wait 9.6");
        Assert.Equal(0.3f, Time.timeScale);
        Do("wait 0.5");
        Assert.Equal((1f, 1f), (Time.timeScale, Animator("Teammate 1", "Speed")));

        Do("call SpawningSystem SpawningController.SetSlowMo false", "call SpawningSystem SpawningController.SetSuperSpeed true",
            "call SpawningSystem SpawningController.specialSpawn", "trigger SuperSpeed(Clone) \"Teammate 1\"");
        // SuperSpeed raises the player's Speed to 1.6 for less than 3.1 seconds.
        Assert.Equal(1.6f, Animator("Teammate 1", "Speed"));
        Do("wait 3.1");
        Assert.Equal(1f, Animator("Teammate 1", "Speed"));

        // Picking up the SpecialThrow power-up arms the special throw directly, without filling
        // the bar.
        Do("call SpawningSystem SpawningController.SetSuperSpeed false", "call SpawningSystem SpawningController.SetSpecialThrow true",
            "call SpawningSystem SpawningController.specialSpawn", "trigger SpecialThrow(Clone) \"Teammate 1\"");
        Assert.True(Find<BallController>("Ball").isThrowSpecial);
    }

    [Fact]
    public void J19_PauseMenu()
    {
        Start("Rio", ("Carteira", 12));
        // Pausing stops time, pauses audio, hides the match UI and blurs both cameras. The shown
        // pause menu lists its labels together with the seeded wallet of 12.
        Do("call PauseButton Button.Press");
        Assert.Equal((0f, true, false), (Time.timeScale, AudioListener.pause, Find<Canvas>("UI").enabled));
        Assert.True(Find<SuperBlurFast>("Main Camera").enabled && Find<SuperBlurFast>("Special Camera").enabled);
        Assert.Contains("PauseMenu: Voltar | Sair | Controles | Carteira | Q$: 12", Do("show"));
        // The controls view swaps the resume button for the back button, and going back swaps them
        // again.
        Do("call controlsButton Button.Press");
        Assert.True(Find<Canvas>("Controls").enabled && Host.Find("backButton").activeSelf && !Named("resumeButton")[0].activeSelf);
        Do("call backButton Button.Press");
        Assert.True(!Find<Canvas>("Controls").enabled && !Named("backButton")[0].activeSelf && Host.Find("resumeButton").activeSelf);
        Do("call resumeButton Button.Press");
        Assert.Equal((1f, false, true), (Time.timeScale, AudioListener.pause, Find<Canvas>("UI").enabled));
        Assert.False(Find<SuperBlurFast>("Main Camera").enabled || Find<SuperBlurFast>("Special Camera").enabled || Find<Canvas>("PauseMenu").enabled);
        // Exiting from the pause menu loads the main menu and must leave time and audio running
        // again.
        Assert.Equal("scene MainMenu", Do("call PauseButton Button.Press", "call exitButton Button.Press", "wait 0.5"));
        Assert.Equal((1f, false), (Time.timeScale, AudioListener.pause));
    }

    [Fact]
    public void J20_OptionsSaveVolumeQualityAndResolution()
    {
        Start("Rio");
        var qualities = Find<Dropdown>("Qualities");
        // The quality dropdown lists the engine's quality names in order and starts with a fixed
        // caption instead of a selected name.
        Assert.Equal(QualitySettings.names, qualities.options.Select(o => o.text));
        Assert.Equal("Qualidade", qualities.captionText.text);
        // Saving applies the volume, quality 3 and resolution option 1, here 1920×1080 fullscreen,
        // then returns from the options canvas to the pause menu.
        Do("set SliderVolume Slider.value 0.4", "set Qualities Dropdown.value 3", "set Resolutions Dropdown.value 1", "call OptionsMenu MenuOptions.Save");
        Assert.Equal((0.4f, 3, 1920, 1080, true), (AudioListener.volume, QualitySettings.GetQualityLevel(), Screen.width, Screen.height, Screen.fullScreen));
        Assert.True(!Find<Canvas>("OptionsMenu").enabled && Find<Canvas>("PauseMenu").enabled);
    }

    [Fact]
    public void J21_FailedAdReleasesTheEndButtons()
    {
        Start("Rio");
        Assert.False(Find<Canvas>("ErrorCanvas").enabled);
        // RestartGame reloads the match. Even with no ad shown, the end buttons are still hidden
        // about 57 seconds in and appear within the following 5 seconds.
        Assert.Equal("scene Rio", Do("call GameManager CountdownTimer.RestartGame", "wait 0.5"));
        Do("wait 55");
        Assert.False(Named("RestartButton")[0].activeSelf);
        Do("wait 5");
        Assert.True(Host.Find("RestartButton").activeSelf && Host.Find("MainMenuButton").activeSelf);
    }

    [Fact]
    public void J22_CamerasFollow()
    {
        Start("Rio");
        var follow = Host.Find("Follow Camera").transform;
        // The follow camera settles within 2 units of Spot 1. The e key moves it to Spot 2, and
        // moving Opponent 2 then draws it to that opponent's new position.
        Do("wait 3");
        Assert.True(Vector3.Distance(follow.position, Host.Find("Spot 1").transform.position) < 2f);
        Do("key e", "wait 3");
        Assert.True(Vector3.Distance(follow.position, Host.Find("Spot 2").transform.position) < 2f);
        Do("move \"Opponent 2\" 1.5 2.5 -7", "wait 3");
        Assert.True(Vector3.Distance(follow.position, new Vector3(1.5f, 2.5f, -7f)) < 2f);

        // The smooth and main cameras stay at fixed points near the player, within 0.01.
        Assert.True(Vector3.Distance(Host.Find("Smooth Camera").transform.position, new Vector3(-7f, 1f, -8f)) < 0.01f);
        Assert.True(Vector3.Distance(Host.Find("Main Camera").transform.position, new Vector3(-7f, 2f, -7f)) < 0.01f);
    }

    [Fact]
    public void J23_UiHelpers()
    {
        // The start button plays its own sound, and the Login object carries a Splash component
        // but no Canvas.
        Start();
        Do("call StartButton Button.Press");
        Assert.True(Find<AudioSource>("StartButton").isPlaying);
        Assert.True(Host.Find("Login").HasComponent<Splash>());
        Assert.False(Host.Find("Login").HasComponent<Canvas>());

        Start("Rio");
        var score = Host.Find("Score").transform;
        // MakeAnim puts the score panel at y = −300. About half a second later it is between −140
        // and −100, and by 1.1 seconds it rests at 40.
        Do("wait 3", "call Score UIAnimation.MakeAnim");
        Assert.Equal(new Vector3(0f, -300f, 0f), score.localPosition);
        Do("wait 0.5");
        Assert.InRange(score.localPosition.y, -140f, -100f);
        Do("wait 0.6");
        Assert.Equal(new Vector3(0f, 40f, 0f), score.localPosition);
    }
}
