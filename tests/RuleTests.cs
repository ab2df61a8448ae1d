/*
 * Checks the fallbacks, branches and refusals behind the jobs, using the same Start, Do and Find
 * harness: unknown languages, the three match results, the coin slot of each opponent, the special
 * bar threshold, splash wrap-around, ball-side selection, the team setups, save parsing, input
 * guards, scoring guards, the ad error panel and pause timing.
 */
using System;
using System.Linq;
using admob;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : HostTest
{
    [Fact]
    public void LoginFallsBackToPortuguese()
    {
        // An unsupported stored language, and likewise an unsupported LANG, both end up stored as
        // pt-BR with the Portuguese loader text.
        Start(null, ("LanguagePrefs", "xx"));
        Assert.Equal(("pt-BR", "CARREGANDO"), (PlayerPrefs.GetString("LanguagePrefs"), Get("loaderText", "Text.text")));

        Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
        try { Start(); }
        finally { Environment.SetEnvironmentVariable("LANG", null); }
        Assert.Equal(("pt-BR", "CARREGANDO"), (PlayerPrefs.GetString("LanguagePrefs"), Get("loaderText", "Text.text")));
    }

    [Fact]
    public void MatchTextsFollowEnglish()
    {
        Start("Rio", ("LanguagePrefs", "en"));
        Assert.Equal("GO!", Do("wait 2.5", "get CountText Text.text"));
        Assert.Contains("PauseMenu: Resume | Exit | Controls | Wallet", Do("call PauseButton Button.Press", "show"));
        Assert.True(Find<Image>("imageTutorialEn").enabled && !Find<Image>("imageTutorialPt").enabled);
    }

    [Fact]
    public void EndScreenFollowsTheResult()
    {
        // After 66 seconds with no score, the result panel shows a draw with an empty coin
        // segment. Losing and winning show their own texts, and without a bonus the seeded wallet
        // of 5 never changes.
        Start("Rio", ("LevelPrefs", 2), ("Carteira", 5));
        Assert.Contains("AfterMatch: EMPATOU! |  | 0x0", Do("wait 66", "show"));
        Assert.Equal("scene Riolloween", Do("call GameManager CountdownTimer.RestartGame", "wait 0.5"));
        Assert.Contains("AfterMatch: VOCÊ PERDEU! |  | 0x1", Do("call Ball ScoreController.AddScoreOpponent 1", "wait 66", "show"));
        Assert.Contains("AfterMatch: VOCÊ GANHOU! |  | 1x0", Do("call GameManager CountdownTimer.RestartGame", "wait 0.5", "call Ball ScoreController.AddScorePlayer 1", "wait 66", "show"));
        Assert.Equal(5, PlayerPrefs.GetInt("Carteira"));
    }

    [Fact]
    public void OpponentsPutOutTheirCoinSlot()
    {
        Start("Rio");
        var coins = Find<CoinSpawn>("CoinSpawn");
        // Opponent i drops its coin at slot (i − 1) % 4, and the referee uses slot 0. For example,
        // Opponent 6 gives (6 − 1) % 4 = 1 and Opponent 8 gives 3.
        foreach (var (name, slot) in Enumerable.Range(1, 8).Select(i => ("Opponent " + i, (i - 1) % 4)).Append(("Referee", 0)))
        {
            coins.CreateCoins(name);
            Assert.Equal(coins.spawnPoint[slot].position, Host.Find("Coin(Clone)").transform.position);
            coins.DestroyCoins();
        }
    }

    [Fact]
    public void SpecialBarAllowsTheThrowOnlyWhenFull()
    {
        Start("Rio");
        var bar = Find<SpecialBar>("Ball");
        var ball = Find<BallController>("Ball");
        var fill = Find<Image>("curSpecialBar").rectTransform;
        // Each increment adds 35 against a full bar of 100. Two give 70, a fill of 0.7, which is
        // not yet armed; three give 105, which shows a fill of 1 and arms the throw.
        Assert.Equal(0f, fill.localScale.x);
        bar.incSpecial();
        bar.incSpecial();
        Assert.Equal((0.7f, false, false), (fill.localScale.x, Find<Image>("barGlow").enabled, ball.isThrowSpecial));
        bar.incSpecial();
        Assert.Equal((105f, 1f, true, true), (bar.curBar, fill.localScale.x, Find<Image>("barGlow").enabled, ball.isThrowSpecial));
        // decSpecial empties the bar and disarms the throw, but on an already empty bar it leaves
        // a directly set flag untouched.
        bar.decSpecial();
        Assert.Equal((0f, 0f, false), (bar.curBar, fill.localScale.x, ball.isThrowSpecial));
        ball.isThrowSpecial = true;
        bar.decSpecial();
        Assert.True(ball.isThrowSpecial);
    }

    [Fact]
    public void LoadingScreenWrapsTheSplashAndFallsBackToRio()
    {
        // By default the first splash shows with Portuguese texts, and the scene loads Rio after 3
        // seconds.
        Start("Loading");
        Assert.True(Find<Canvas>("Splash 1").enabled);
        Assert.Equal(("CARREGANDO...", true, false), (Get("LoadingText 1", "Text.text"), Find<Text>("Dica 1").enabled, Find<Text>("Tip 1").enabled));
        Assert.Equal("scene Rio", Do("wait 3.1"));

        // A stored counter of 2 wraps to 0 and shows the first splash, while the unknown level 7
        // falls back to Rio.
        Start("Loading", ("SplashPrefs", 2), ("LevelPrefs", 7));
        Assert.Equal((0, true), (PlayerPrefs.GetInt("SplashPrefs"), Find<Canvas>("Splash 1").enabled));
        Assert.Equal("scene Rio", Do("wait 3.1"));
    }

    [Fact]
    public void TheNearestOnTheBallsSideGoesForItOncePerLanding()
    {
        Start("Rio");
        // The ball lands at (5.2, −3), where Teammate 7 is nearest. Sliding it to (−3, −3) without
        // lifting it is not a new landing, so Teammate 3 stays a partner.
        Do("move Ball 0 1 0", "wait 0.04", "move Ball 5.2 0.1 -3", "wait 0.04", "move Ball -3 0.1 -3", "wait 0.04");
        Assert.Equal("Player", Host.Find("Teammate 7").tag);
        Assert.Equal("Partner", Host.Find("Teammate 3").tag);

        // On the opponents' side only the nearest opponent, Opponent 8, is sorted.
        Do("move Ball 7 0.1 5", "wait 0.04");
        Assert.Equal("OpponentSorted", Host.Find("Opponent 8").tag);
        Assert.Equal("Opponent", Host.Find("Opponent 6").tag);
    }

    [Fact]
    public void EachTeamTakesItsPlayers()
    {
        var teams = new[] { ("The QUEENS", "TRETA", "Teammate 2"), ("SHARKS", "ZONA LESTE", "Teammate 1"), ("ZONA LESTE", "SHARKS", "Teammate 3") };
        // Team values 2, 3 and 4 each set both team names and the first player, and always field
        // four players a side.
        foreach (var ((mine, theirs, first), team) in teams.Select((t, i) => (t, i + 2)))
        {
            Start("Rio", ("TeamPlayerPrefs", team));
            Assert.Equal((mine, theirs), (Get("PlayerTeam", "Text.text"), Get("OpponentTeam", "Text.text")));
            Assert.Equal((4, 4), (Named("Teammate ").Count(o => o.activeSelf), Named("Opponent ").Count(o => o.activeSelf)));
            Assert.Equal(first, GameObject.FindWithTag("Player").name);
        }
    }

    [Fact]
    public void SavedStateLoadsBackAndRefusesADtd()
    {
        // A stored goldOwned of 8 reads item 3 as owned and item 0 as not. A save containing a DTD
        // makes Start throw instead of loading.
        Start("MainMenu", ("save", "<SaveState><goldOwned>8</goldOwned></SaveState>"));
        Assert.Equal("False True", Do("call SaveManager SaveManager.isGoldOwned 0", "call SaveManager SaveManager.isGoldOwned 3").Replace("\n", " "));
        Assert.Throws<InvalidOperationException>(() => Start("MainMenu", ("save", "<!DOCTYPE SaveState [<!ENTITY x \"8\">]><SaveState><goldOwned>&x;</goldOwned></SaveState>")));
    }

    [Fact]
    public void PlayerButtonsWaitForTheirMoment()
    {
        Start("Rio");
        // The A button does nothing while the ball is far away on the other side. Rolling is
        // refused while the player holds the ball.
        Do("move Ball 0 0.1 5", "wait 0.04", "call AButton MobileController.SetButtonState", "wait 0.1");
        Assert.Equal(0f, Animator("Teammate 1", "Walk"));
        Do("move Ball -7 0.1 -3", "wait 0.04");
        Catch();
        Do("call BButton MobileController.SetRollState", "wait 0.04");
        Assert.Equal(0f, Animator("Teammate 1", "Roll"));

        Start("Rio");
        // A throw click without the ball neither disables the joystick nor starts a throw.
        Do("call \"Teammate 1\" PlayerController.SetThrowButtonClick", "wait 0.1");
        Assert.True(Find<UnityStandardAssets.CrossPlatformInput.MobileControlRig>("Joystick").enabled);
        Assert.Equal(0f, Animator("Teammate 1", "Throw"));
    }

    [Fact]
    public void AGroundedOrCountedBallScoresNothing()
    {
        Start("Rio");
        Catch();
        Throw();
        // A ball moved to the ground before touching an opponent scores nothing. Two touches from
        // one opponent throw count once.
        Do("move Ball -5 0.1 3", "wait 0.04", "trigger \"Opponent 2\" Ball");
        Assert.Equal("0", Get("ScorePlayer", "Text.text"));

        Do("move Ball -1 0.1 5", "wait 0.04", "call \"Opponent 4\" OpponentBackController.CatchBallOponnent", "wait 0.04",
            "call \"Opponent 4\" OpponentBackController.ThrowBallOponnent", "trigger \"Teammate 1\" Ball", "trigger \"Teammate 1\" Ball");
        Assert.Equal("1", Get("ScoreOpponent", "Text.text"));
    }

    [Fact]
    public void OpponentThrowsOnlyWhatItStillHolds()
    {
        Start("Rio");
        // The player takes the ball one second after the opponent's catch, so the opponent's throw
        // never starts, even 15 seconds later.
        Do("move Ball -1 0.1 5", "wait 0.04", "call \"Opponent 4\" OpponentBackController.CatchBallOponnent", "wait 1",
            "call \"Teammate 1\" PlayerController.CatchBall", "wait 15");
        Assert.Equal(0f, Animator("Opponent 4", "Throw"));
    }

    [Fact]
    public void AdSetUpErrorShowsUntilDismissed()
    {
        // The host is built directly and scene 3 is loaded without Start, so the ad error set
        // beforehand is raised on load. ErrorBack then hides the panel.
        host = new Host();
        Admob.initError = "no ad service";
        Engine.LoadScene(3);
        Do("wait 0.1");
        Assert.Equal((true, "no ad service"), (Find<Canvas>("ErrorCanvas").enabled, Get("errorText", "Text.text")));
        Do("call GameManager GoogleAds.ErrorBack");
        Assert.False(Find<Canvas>("ErrorCanvas").enabled);
    }

    [Fact]
    public void PauseToggleClosesAndItsButtonsSlideInRealTime()
    {
        Start("Rio");
        // The buttons finish sliding in while the time scale is 0, so their motion runs on real
        // time. A second pause press closes the menu and restores the match.
        Do("call PauseButton Button.Press", "wait 1.1");
        Assert.Equal(new Vector3(0f, 40f, 0f), Host.Find("resumeButton").transform.localPosition);
        Do("call PauseButton Button.Press");
        Assert.Equal((1f, false, true), (Time.timeScale, Find<Canvas>("PauseMenu").enabled, Find<Canvas>("UI").enabled));
    }

    [Fact]
    public void FollowCameraWrapsToTheFirstSpot()
    {
        Start("Rio");
        // Three presses of e bring the follow camera from Spot 1 back to Spot 1.
        Do("key e", "wait 0.04", "key e", "wait 0.04", "key e", "wait 3");
        Assert.True(Vector3.Distance(Host.Find("Follow Camera").transform.position, Host.Find("Spot 1").transform.position) < 2f);
    }
}
