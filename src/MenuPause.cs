/*
 * Pause-menu logic: localizes the labels and the tutorial image from the saved language. Resume
 * undoes the pause state, and Quit loads MainMenu asynchronously. ShowControls and HideControls
 * swap the controls panel with the regular buttons and the wallet display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SuperBlur;
using UnityEngine.SceneManagement;

public class MenuPause : MonoBehaviour
{
    [Header("Menu (Canvas)")]
    public Canvas MainMenu;
    public Canvas UI;
    public Canvas controls;

    [Header("Options")]
    public string languagePrefs;

    [Header("Buttons")]
    public GameObject resumeButton;
    public GameObject exitButton;
    public GameObject controlsButton;
    public GameObject backButton;
    public GameObject walletText;
    public GameObject balance;

    [Header("Camera")]
    public SuperBlurFast Camera;
    public SuperBlurFast CameraSpecial;

    [Header("UI Text")]
    public Text TextResume;
    public Text TextExit;
    public Text Text;
    public Text HitText1;
    public Text HitText2;
    public Text HitText3;
    public Text HitText4;
    public Text controlsText;
    public Text backText;


    [Header("UI Images")]
    public Image imageTutorialPt;
    public Image imageTutorialEn;

    // Start is called before the first frame update
    void Start()
    {

        // When no language has been saved, languagePrefs keeps the value set in the Inspector.
        if (PlayerPrefs.HasKey("LanguagePrefs"))
        {
            languagePrefs = PlayerPrefs.GetString("LanguagePrefs");


        }

        LanguagePrefs(languagePrefs);
    }

    public void Resume()
    {
        // Reverses the pause: time scale back to 1, audio unpaused, gameplay UI shown and both
        // blur effects switched off.
        MainMenu.enabled = false;
        Time.timeScale = 1;
        AudioListener.pause = false;
        UI.enabled = true;
        Camera.enabled = false;
        CameraSpecial.enabled = false;
    }

    void LanguagePrefs(string language)
    {
        // Only "pt-BR" and "en" match; any other string leaves every label and both tutorial
        // images as they are in the scene.
        switch (language)
        {
            case "pt-BR":
                TextResume.text = "Voltar";
                TextExit.text = "Sair";
                Text.text = "Carteira";
                HitText1.text = "QUEIMOU";
                HitText2.text = "Ai!";
                HitText3.text = "KKKK";
                HitText4.text = "Toma!";
                controlsText.text = "Controles";
                backText.text = "Voltar";

                imageTutorialEn.enabled = false;
                imageTutorialPt.enabled = true;
                break;
            case "en":
                TextResume.text = "Resume";
                TextExit.text = "Exit";
                Text.text = "Wallet";
                HitText1.text = "Hit!";
                HitText2.text = "Ouch!";
                HitText3.text = "LOL";
                HitText4.text = "Yay!";
                controlsText.text = "Controls";
                backText.text = "Back";

                imageTutorialPt.enabled = false;
                imageTutorialEn.enabled = true;
                break;
        }

    }

    public void Quit()
    {
        StartCoroutine(LoadNextScene());
    }

    // Change scene Main to MainMenu
    IEnumerator LoadNextScene()
    {
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("MainMenu");
        asyncOperation.allowSceneActivation = false;

        // Polls with yield return null rather than WaitForSeconds, because WaitForSeconds runs on
        // scaled time and would not advance while the pause holds Time.timeScale at 0; 0.9 is
        // where Unity halts a load whose activation is disabled.
        while (asyncOperation.progress < 0.9f)
        {
            yield return null;
        }

        // Restores normal time and audio, which the pause menu stopped, before MainMenu opens.
        Time.timeScale = 1;
        AudioListener.pause = false;
        asyncOperation.allowSceneActivation = true;
    }

    public void ShowControls()
    {
        // Shows only the controls panel and the back button; HideControls restores exactly the
        // objects switched off here.
        controls.enabled = true;
        backButton.SetActive(true);
        resumeButton.SetActive(false);
        exitButton.SetActive(false);
        controlsButton.SetActive(false);
        balance.SetActive(false);
        walletText.SetActive(false);
    }

    public void HideControls()
    {
        controls.enabled = false;
        backButton.SetActive(false);
        resumeButton.SetActive(true);
        exitButton.SetActive(true);
        controlsButton.SetActive(true);
        balance.SetActive(true);
        walletText.SetActive(true);
    }
}
