/*
 * Runs a match from start to result. After a short intro it shows the in-match UI with its
 * animations and ticks a minutes:seconds clock once per second. When the clock reaches zero it
 * shows the after-match screen with the result. Start reads language and level from PlayerPrefs,
 * picks the scene to reload and starts the first tick, and Update then starts each later tick once
 * the previous one has changed seconds. At the end, a win adds the bonus to the stored Carteira
 * total, an interstitial is requested through GoogleAds, and the restart and main menu buttons
 * appear after five seconds or when the ad closes or fails.
 */
using admob;
using com.google.game;
using System;
using System.Collections;
using SuperBlur;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CountdownTimer : MonoBehaviour
{
    [Header("UI Animation")]
    public GameObject scoreObj;
    public GameObject aBtn;
    public GameObject bBtn;
    public GameObject pauseBtn;
    public GameObject joystickObj;
    /// <summary>
    /// Cached from the UI objects in Start and triggered together by StartMatch.
    /// </summary>
    UIAnimation scoreAnim;
    UIAnimation aBtnAnim;
    UIAnimation bBtnAnim;
    UIAnimation pauseAnim;
    UIAnimation joystickAnim;

    public string loadScene;
    public string sceneMainMenu;
    public Text countdownText;
    /// <summary>
    /// seconds counts down to 0 within each minute and restarts at maxSeconds. lastSeconds holds
    /// the value the running tick started from.
    /// </summary>
    private int seconds, lastSeconds, maxSeconds = 62;
    public int minutes = 1;
    private bool isFinished;

    public Canvas afterMatchScreen;
    public Text finalScore, message, moedasText;
    
    public SuperBlurFast Camera;
    public GameObject UI;
    public Canvas mainMenu;
    public GameObject ballController;
    public GameObject PlayerGroup;
    public GameObject OpponentGroup;
    public GameObject RestartButton, MainMenuButton;

    /// <summary>
    /// Leading zero for single-digit seconds, recomputed on each tick.
    /// </summary>
    string zeroMask = "0";

    PlayableDirector queensWinDir;
    GameObject queensWinObj;

    PlayableDirector queensLoseDir;
    GameObject queensLoseObj;

    PlayableDirector queensDrawDir;
    GameObject queensDrawObj;

    PlayableDirector tretaWinDir;
    GameObject tretaWinObj;

    PlayableDirector tretaLoseDir;
    GameObject tretaLoseObj;

    PlayableDirector tretaDrawDir;
    GameObject tretaDrawObj;


    GameObject WinObject;
    GameObject LoseObject;
    GameObject DrawObject;

    PlayableDirector WinTimeline;
    PlayableDirector LoseTimeline;
    PlayableDirector DrawTimeline;

    /// <summary>
    /// moedas is the bonus total shown after a win, and carteira is the stored Carteira value read
    /// at that moment.
    /// </summary>
    int moedas;
    int carteira;

    /// <summary>
    /// Stays 1 unless LevelPrefs holds another value, and it decides loadScene.
    /// </summary>
    int level = 1;

    [Header("Audio")]
    public AudioSource coinAudio;

    /// <summary>
    /// Defaults to pt-BR; any other stored value gets the English texts.
    /// </summary>
    string language = "pt-BR";

    void Start()
    {
        // Time scale persists across scene loads, so it is reset to normal speed here.
        Time.timeScale = 1;

        // The in-match canvas stays hidden until CountdownStart enables it after 2.2 seconds.
        UI.GetComponent<Canvas>().enabled = false;
        StartCoroutine(CountdownStart());

        scoreAnim = scoreObj.GetComponent<UIAnimation>();
        aBtnAnim = aBtn.GetComponent<UIAnimation>();
        bBtnAnim = bBtn.GetComponent<UIAnimation>();
        pauseAnim = pauseBtn.GetComponent<UIAnimation>();
        joystickAnim = joystickObj.GetComponent<UIAnimation>();

        // The first text shows minutes and the raw maxSeconds value, for example "1:62" with the
        // defaults, until the first tick reformats it.
        seconds = maxSeconds;
        countdownText.text = minutes + ":" + seconds;

        if (PlayerPrefs.HasKey("LanguagePrefs"))
        {
            language = PlayerPrefs.GetString("LanguagePrefs");
        }
        else
        {
            language = "pt-BR";
        }

        if (PlayerPrefs.HasKey("LevelPrefs"))
        {
            level = PlayerPrefs.GetInt("LevelPrefs");
            
        }
        
        setLevelScene(level);
        

        TeamPlayerPrefs();
        // Starts the first tick; Update starts the later ones.
        StartCoroutine(CountDown());
        Application.targetFrameRate = 30;
    }
  
    void Update()
    {
        // CountDown sets lastSeconds before it waits, so Update starts exactly one new tick each
        // time seconds changes.
        if (!isFinished && seconds != lastSeconds)
        {
            StartCoroutine(CountDown());
        }

        // Escape also receives the Android back button, so either one quits.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

    }

    private IEnumerator CountdownStart()
    {
        yield return new WaitForSeconds(2.2f);
        UI.GetComponent<Canvas>().enabled = true;

        StartMatch();
    }

    public void StartMatch()
    {        
        scoreAnim.MakeAnim();
        aBtnAnim.MakeAnim();
        bBtnAnim.MakeAnim();
        joystickAnim.MakeAnim();
        pauseAnim.MakeAnim();
    }
 
    void TeamPlayerPrefs()
    {        
    }

    /// <summary>
    /// One tick of the clock: it waits a second, then decrements seconds. When seconds drop below
    /// zero, a minute is taken and seconds restart at maxSeconds, so 1:00 becomes 0:62 with the
    /// defaults. The match ends when both reach zero; otherwise the text gets a leading zero below
    /// 10, for example 0:07.
    /// </summary>
    IEnumerator CountDown()
    {
        lastSeconds = seconds;
        // WaitForSeconds uses scaled time, so slow motion slows the match clock too.
        yield return new WaitForSeconds(1f);

        seconds--;
        if (seconds < 0)
        {
            minutes--;
            seconds = maxSeconds;
        }
             

        // Requests an interstitial each time seconds reaches 5 in any minute, including five
        // seconds before the final 0:00, but only if a GoogleAds component is present.
        if (seconds == 5)
        {
            if (GetComponent<GoogleAds>() != null)
                GetComponent<GoogleAds>().LoadInterstitial();
        }

        if (minutes == 0 && seconds == 0)
            Finish();
        else
        {
            zeroMask = seconds < 10 ? "0" : string.Empty;
            countdownText.text = minutes + ":" + zeroMask + seconds;
        }
    }
    
    /// <summary>
    /// Marks the match finished so Update stops starting ticks, then starts the end sequence. The
    /// finish text appears after one second and the show-ad request is made at once. The
    /// after-match screen opens on a following frame, and the buttons appear after five seconds.
    /// </summary>
    void Finish()
    {
        isFinished = true;
        StartCoroutine(FinishScreen());
        GoogleAdsFinish();
        StartCoroutine(LoadAfterMatchScreen());
        StartCoroutine(TimeOutfterMatchScreen());
    }

    void GoogleAdsFinish()
    {
       if (GetComponent<GoogleAds>() != null)
            GetComponent<GoogleAds>().IsShowInterstitial();
    }

    IEnumerator FinishScreen()
    {
        yield return new WaitForSeconds(1);
        if (language == "pt-BR")
        {
            countdownText.text = "ACABOU!";
        }
        else
        {
            countdownText.text = "FINISH!";
        }
    }
                
    public IEnumerator LoadAfterMatchScreen()
    {       
        yield return new WaitForSeconds(0);
        
        afterMatchScreen.enabled = true;
        // The buttons stay hidden until TimeOutfterMatchScreen, or a closed or failed ad in
        // GoogleAds, shows them.
        ActiveRestartButton(false);
        UI.GetComponent<Canvas>().enabled = false;
        mainMenu.enabled = false;
        FinalScore();
    }

    public IEnumerator TimeOutfterMatchScreen()
    {
        yield return new WaitForSeconds(5);
        
        ActiveRestartButton(true);
    }

    public void ActiveRestartButton (bool active)
    {
        MainMenuButton.SetActive(active);
        RestartButton.SetActive(active);
    }

    /// <summary>
    /// Reads ScoreResult as 0 for a draw, 1 for a win and 2 for a loss; any other value leaves the
    /// message unchanged, though the score is still shown.
    /// </summary>
    void FinalScore()
    {
        switch (ballController.GetComponent<ScoreController>().ScoreResult())
        {
            case 0:
                if (language == "pt-BR")
                {
                    message.text = "EMPATOU!";
                }
                else
                {
                message.text = "DRAW!";
                }
                break;
            case 1:
                moedas = ballController.GetComponent<BonusScoreController>().GetBonusScore();
                carteira = PlayerPrefs.GetInt("Carteira");
                if (language == "pt-BR")
                {
                    message.text = "VOCÊ GANHOU!";
                }
                else
                {
                message.text = "YOU WON!";
                }                
                // The coin particle rate equals the bonus won, so a bonus of zero emits nothing.
                afterMatchScreen.GetComponent<UIParticleSystem>().EmissionsPerSecond = moedas;
                // Errors while setting the coin text or playing audio are only logged, so the
                // particles still play and Carteira is still updated.
                try
                {
                    if (moedas > 0)
                    {
                        if (language == "pt-BR")
                        {
                            moedasText.text = "+" + moedas + " Moedas";
                        }
                        else
                        {
                        moedasText.text = "+" + moedas + " Coins";
                        }
                    }
                    if (coinAudio != null)
                        coinAudio.Play();
                }
                catch (Exception e)
                {
                    Debug.Log(e.Message);
                }
                afterMatchScreen.GetComponent<UIParticleSystem>().Play();                
                // Adds the bonus to the stored Carteira value, for example 40 stored plus 3 won
                // gives 43.
                PlayerPrefs.SetInt("Carteira", PlayerPrefs.GetInt("Carteira") + ballController.GetComponent<BonusScoreController>().GetBonusScore());
                break;
            case 2:
                if (language == "pt-BR")
                {
                    message.text = "VOCÊ PERDEU!";
                }
                else
                {
                message.text = "YOU LOSE!";
                }
                break;
        }

        finalScore.text = ballController.GetComponent<ScoreController>().FinalScore();
        // Both teams are hidden once the result is shown.
        PlayerGroup.SetActive(false);
        OpponentGroup.SetActive(false);

    }

    /// <summary>
    /// Restores normal time and unpauses audio before reloading the level scene chosen in Start.
    /// </summary>
    public void RestartGame()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
        SceneManager.LoadSceneAsync(loadScene);
    }

    public void Exit()
    {
        // Loads the scene at build index 1.
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Level 2 loads Riolloween, while level 1 and any other value load Rio.
    /// </summary>
    private void setLevelScene(int level)
    {
        switch (level)
        {
            case 1:
                loadScene = "Rio";
                break;  
            case 2:
                loadScene = "Riolloween";
                break;  
            default:
                loadScene = "Rio";
                break;
        }
    }

}
