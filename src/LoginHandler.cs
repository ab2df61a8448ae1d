/*
 * Shows the intro canvas, settles the interface language and loads the MainMenu scene in the
 * background while a percentage label and a bar show progress. Start takes the language from the
 * saved LanguagePrefs value, or from the device language when none is saved. It writes the
 * normalized code back to PlayerPrefs, sets the loader label and then starts the load coroutine.
 * Escape quits at any time, and the public canvas methods let buttons show the intro again or hide
 * both canvases.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoginHandler : MonoBehaviour
{
    public Text errorText;
    public Text loaderText;
    public Image LoadingBar;
    public Canvas introUI;
    public Canvas errorUI;

    // Start is called before the first frame update
    public void Start()
    {
        showIntro();
        
        var language = "pt-BR";

        if (PlayerPrefs.HasKey("LanguagePrefs"))
        {
            switch (PlayerPrefs.GetString("LanguagePrefs"))
            {
                case "pt-BR":
                    language = "Portuguese";
                    break;
                case "en":
                    language = "English";
                    break;
                default:
                    language = "Portuguese";
                    break;
            }
        }
        else
        {
            // Gives SystemLanguage enum names such as "Portuguese" or "English"; any other device
            // language falls to the default case below and is saved as pt-BR.
            language = Application.systemLanguage.ToString();
        }

        switch (language)
        {
            case "Portuguese":
                PlayerPrefs.SetString("LanguagePrefs", "pt-BR");
                loaderText.text = "CARREGANDO";
                break;
            case "English":
                PlayerPrefs.SetString("LanguagePrefs", "en");
                loaderText.text = "LOADING";
                break;
            default:
                PlayerPrefs.SetString("LanguagePrefs", "pt-BR");
                loaderText.text = "CARREGANDO";
                break;
        }

        StartCoroutine(LoadSceneMenu());
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    // Change scene Login to Menu
    IEnumerator LoadSceneMenu()
    {
        // Keeps the intro on screen for two seconds before the load starts.
        yield return new WaitForSeconds(2f);

        var asyncOperation = SceneManager.LoadSceneAsync("MainMenu");
        // With activation held back, Unity stops progress at 0.9; the loop then enables
        // activation, after which the load can finish and isDone ends the loop.
        asyncOperation.allowSceneActivation = false;
        while (!asyncOperation.isDone)
        {
            // Example: progress 0.45 shows "45%" and scales the bar to 45% of its width.
            loaderText.text = Mathf.RoundToInt(asyncOperation.progress * 100) + "%";
            LoadingBar.rectTransform.localScale = new Vector3(asyncOperation.progress, 1f, 1f);
            if (asyncOperation.progress >= 0.9f)
            {
                asyncOperation.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    public void ReloadCurrentScene()
    {
        showIntro();
    }

    public void SignOut()
    {
        introUI.enabled = false;
        errorUI.enabled = false;
    }

    void showIntro()
    {
        errorUI.enabled = false;
        introUI.enabled = true;
    }
}
