/*
 * Shows a rotating splash image with loading text and a tip in the stored language, then loads the
 * level scene in the background and lets it activate after three seconds. Start moves the stored
 * SplashPrefs index forward by one, wrapping to 0 past the last image, so each visit shows the
 * next splash. The language and the level come from PlayerPrefs and choose the text and the scene
 * name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    [Header("Options")]
    public string languagePrefs;
    public Text[] loadingText;
    public Text[] tipTextPortuguese;
    public Text[] tipTextEnglish;
    [Header("Splash")]
    public Canvas[] loadImage;
    AsyncOperation asyncOperation;
    private int currentImage;
    [Header("Scenes")]
    public string nextSceneName = "Rio";
    private int nextScene = 1;
    

    void Start()
    {
        if (PlayerPrefs.HasKey("SplashPrefs")) 
        {
            // For example, with three images a stored 2 becomes 3, which wraps to 0.
            currentImage = PlayerPrefs.GetInt("SplashPrefs") + 1;
		    if (currentImage >= loadImage.Length)
            {
			    currentImage = 0;
            }
        }
        // Saved right away so the next loading screen continues from this image; on the first run
        // this stores 0.
        PlayerPrefs.SetInt("SplashPrefs", currentImage);

        foreach (Canvas imageToLoad in loadImage)
        {
            if (imageToLoad != null)
            {
                imageToLoad.enabled = false;
                // Images are matched by name, so any that share the chosen image's name stay
                // enabled.
                if (imageToLoad.name == loadImage[currentImage].name)
                {
                    imageToLoad.enabled = true;
                }
            }
        }

        if (PlayerPrefs.HasKey("LanguagePrefs"))
        {
             languagePrefs = PlayerPrefs.GetString("LanguagePrefs");
        }
        // Uses the inspector value when no language is stored.
        LanguagePrefs(languagePrefs);

        if (PlayerPrefs.HasKey("LevelPrefs"))
        {
            nextScene = PlayerPrefs.GetInt("LevelPrefs");
        }

        setLevelScene(nextScene);

        StartCoroutine(LoadNextScene());
    }

     void Update()
    {      
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// For each enabled splash, sets the loading label and shows one tip, all at currentImage, so
    /// loadingText and both tip arrays must line up with loadImage. Languages other than pt-BR and
    /// en leave the texts unchanged.
    /// </summary>
    void LanguagePrefs(string language)
    {        
        languagePrefs = language;

        foreach (Canvas imageToLoad in loadImage)
        {
            if (imageToLoad.enabled)
            {
                switch (language)
                {
                    case "pt-BR":
                        loadingText[currentImage].text = "CARREGANDO...";
                        tipTextPortuguese[currentImage].enabled = true;
                        tipTextEnglish[currentImage].enabled = false;
                        break;
                    case "en":
                        loadingText[currentImage].text = "LOADING...";
                        tipTextPortuguese[currentImage].enabled = false;
                        tipTextEnglish[currentImage].enabled = true;
                        break;
                }
            }
        }
    }

    IEnumerator LoadNextScene()
    {
        // Unscaled time keeps the three-second wait independent of any time scale left over from
        // gameplay.
        float endTime = Time.unscaledTime + 3.0f;
        float timeLeft = endTime - Time.unscaledTime;

        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(nextSceneName);
        // The scene keeps loading in the background but cannot activate until this flag is set
        // after the wait.
        asyncOperation.allowSceneActivation = false;

        while(timeLeft > 0)
        {
            timeLeft = endTime - Time.unscaledTime;
            yield return null;
        }
        asyncOperation.allowSceneActivation = true;
    }

    /// <summary>
    /// Level 2 loads Riolloween, while level 1 and any other value load Rio.
    /// </summary>
    private void setLevelScene (int level)
    {
        switch (level)
        {
            case 1:
                nextSceneName = "Rio";
                break;
            case 2:
                nextSceneName = "Riolloween";
                break;
            default:
                nextSceneName = "Rio";
                break;
        }
    }
}
