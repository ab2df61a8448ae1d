/*
 * Drives the main menu. Each menu canvas is shown through SetMenu, which hides all seven canvases,
 * enables the requested one, and switches between the lobby scene with its camera and the main
 * camera. Start restores the saved language, applies it to every label through LanguagePrefs, and
 * opens the main menu with the click sound muted for that first call. The team category, team and
 * level choices are written to PlayerPrefs one after another, and SetLevel then loads
 * nextSceneName asynchronously. While the resolution canvas is enabled, OnGUI draws one image
 * button per quality level and shows the localized name of the current level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class Settings : MonoBehaviour
{

    [Header("Main Menu")]
    public GameObject lobby;
    public GameObject lobbyCam;
    public GameObject mainCamera;

    [Header("Menu Items (Canvas)")]
    public Canvas mainMenu;
    public Canvas optionsMenu;
    public Canvas resolutionMenu;
    public Canvas languageMenu;
    public Canvas teamCategoryMenu;
    public Canvas teamSelectionMenu;
    public Canvas levelSelectionMenu;

    [Header("Options")]
    public string languagePrefs;
    /// <summary>
    /// One texture per quality level, indexed by the same position as QualitySettings.names in
    /// OnGUI, so it needs at least as many entries as there are quality levels.
    /// </summary>
    public Texture[] resolutionButtons;

    [Header("Buttons")]

    public GameObject boysNGirlsCategoryButton;
    public GameObject mixsCategoryButton;

    public GameObject boysNGirlsTeamButton;
    public GameObject mixTeamButton;

    [Header("Buttons Text")]
    public Text startButtonText;

    public Text optionsButtonText;
    public Text optionsButtonBackText;

    public Text resolutionButtonText;
    public Text languageButtonText;

    public Text saveNBackButtonText;

    public Text teamCategoryButtonBackText;
    public Text teamSelectionButtonBackText;
    public Text levelSelectionButtonBackText;

    [Header("UI Text")]
    public Text graphicsText;
    public Text userNameText;
    public Text userScoreText;

    public Text selectCategoryText;
    public Text selectLevelText;
    public Text selectTeamText;
    public Text boysNGirlsText;
    public Text mixText;
    public Text levelLockedText;

    [Header("UI Images")]
    public Image imageLevel2Pt;
    public Image imageLevel2En;

    public AudioClip audioClick;

    private AudioSource audioSource;
    /// <summary>
    /// While true, PlayAudioClick does nothing. Start sets it so the first SetMenu call is silent,
    /// and SetMenu clears it afterwards.
    /// </summary>
    private bool muteAudioClick;

    /// <summary>
    /// Localized quality names, filled by LanguagePrefs and indexed by the current quality level.
    /// It stays null if the language matches neither case.
    /// </summary>
    private string[] resolutionText;

    [Header("Scenes")]
    public string nextSceneName = "Loading";

    /// <summary>
    /// Area for the quality buttons: one eighth in from the left and top, three quarters of the
    /// screen wide and two thirds high. On 1920x1080 this is x 240, y 135, width 1440, height 720.
    /// It is computed once, when the component is created.
    /// </summary>
    private Rect myPosition = new Rect(Screen.width / 8, Screen.height / 8, Screen.width / 4 * 3, Screen.height / 1.5f);

    void Start()
    {

        audioSource = GetComponent<AudioSource>();

        // A saved choice overrides the inspector value, and LanguagePrefs runs either way so the
        // labels always match languagePrefs.
        if (PlayerPrefs.HasKey("LanguagePrefs"))
        {
            languagePrefs = PlayerPrefs.GetString("LanguagePrefs");
        }
        LanguagePrefs(languagePrefs);

        // Set before SetMenu so the first menu opens without a click sound.
        muteAudioClick = true;
        SetMenu(mainMenu);

        // PlayerPrefs.GetInt returns 0 when the key is missing, so a new install shows 0.
        userScoreText.text = PlayerPrefs.GetInt("Carteira").ToString();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void SetMenu(Canvas menuObject)
    {
        // The click plays before the canvases change. It is muted on the first call, which comes
        // from Start.
        PlayAudioClick();
        // Every menu is disabled first, so exactly one canvas is enabled after the call, whatever
        // was showing before.
        mainMenu.enabled = false;
        optionsMenu.enabled = false;
        languageMenu.enabled = false;
        resolutionMenu.enabled = false;
        teamCategoryMenu.enabled = false;
        teamSelectionMenu.enabled = false;
        levelSelectionMenu.enabled = false;

        // Only the main menu shows the 3D lobby through its own camera. Every other menu hides the
        // lobby and switches back to the main camera.
        if (menuObject == mainMenu)
        {
            lobby.SetActive(true);
            mainCamera.SetActive(false);
            lobbyCam.SetActive(true);
        }
        else
        {
            lobby.SetActive(false);
            lobbyCam.SetActive(false);
            mainCamera.SetActive(true);
        }

        menuObject.enabled = true;
        // Unmutes clicks from here on, so only the first SetMenu call from Start is silent.
        muteAudioClick = false;
    }

    public void SetLanguage(string language)
    {
        // Applies the text first, then saves the code, then returns to the options menu.
        LanguagePrefs(language);
        PlayerPrefs.SetString("LanguagePrefs", language);
        SetMenu(optionsMenu);
    }

    public void SetTeamCategory(int category)
    {
        SetMenu(teamSelectionMenu);

        // Category 1 shows only the boys-and-girls team button and 2 shows only the mixed one. Any
        // other value leaves both buttons as they were.
        if (category > 0)
        {
            switch (category)
            {
                case 1:
                    boysNGirlsTeamButton.SetActive(true);
                    mixTeamButton.SetActive(false);
                    break;
                case 2:
                    boysNGirlsTeamButton.SetActive(false);
                    mixTeamButton.SetActive(true);
                    break;
            }

        }

    }

    public void SetTeamSelection(int value)
    {
        SetMenu(levelSelectionMenu);
        // Hides any locked message left from an earlier visit to level selection.
        levelLockedText.enabled = false;
        PlayerPrefs.SetInt("TeamPlayerPrefs", value);
    }

    public void SetLevel(int level)
    {
        PlayAudioClick();
        levelLockedText.enabled = false;
        // The level number is saved before the async load starts, so it is already in PlayerPrefs
        // when the next scene loads.
        PlayerPrefs.SetInt("LevelPrefs", level);
        StartCoroutine(LoadNextScene());
    }

    public void LevelLocked()
    {
        // Shows the locked message without saving a level or loading anything.
        levelLockedText.enabled = true;
        PlayAudioClick();
    }

    /// <summary>
    /// IMGUI can run several times a frame. The label and buttons are drawn only while the
    /// resolution canvas is enabled.
    /// </summary>
    public void OnGUI()
    {

        if (resolutionMenu != null)
        {
            if (resolutionMenu.enabled)
            {
                int qualityLevel = QualitySettings.GetQualityLevel();
                // The current quality index picks the localized name; for example, index 2 in
                // pt-BR gives "ALTA".
                graphicsText.text = resolutionText[qualityLevel];

                GUILayout.BeginArea(myPosition);

                string[] names = QualitySettings.names;
                // One button per quality level, each as wide as the area and a quarter of its
                // height, so four levels fill the area exactly.
                for (byte i = 0; i < names.Length; i++)
                {
                    if (GUILayout.Button(resolutionButtons[i], GUIStyle.none, GUILayout.Width(myPosition.width), GUILayout.Height(myPosition.height / 4)))
                    {
                        PlayAudioClick();
                        // The loop index is the level applied. Passing true also applies expensive
                        // changes such as anti-aliasing.
                        QualitySettings.SetQualityLevel(i, true);
                    }
                }
                GUILayout.EndArea();
            }
        }
    }

    void LanguagePrefs(string language)
    {
        // Stored even for an unknown code, in which case no label changes.
        languagePrefs = language;
        switch (language)
        {
            case "pt-BR":
                startButtonText.text = "Jogar";
                optionsButtonText.text = "Opções";
                optionsButtonBackText.text = "Voltar";
                resolutionButtonText.text = "Gráficos";
                languageButtonText.text = "Idioma";
                saveNBackButtonText.text = "Salvar e voltar";

                teamCategoryButtonBackText.text = "Voltar";
                teamSelectionButtonBackText.text = "Voltar";

                selectTeamText.text = "ESCOLHA SEU TIME:";
                boysNGirlsText.text = "MENINAS\nvs\nMENINOS";
                mixText.text = "TUDO JUNTO\ne\nMISTURADO";

                selectCategoryText.text = "Selecione uma categoria";
                selectLevelText.text = "Selecione um cenário";
                levelSelectionButtonBackText.text = "Voltar";
                levelLockedText.text = "Em breve";
                // Four names, matched to the quality levels by index.
                resolutionText = new string[] { "BAIXA", "MÉDIA", "ALTA", "ULTRA"};
                // Only one of the two level images is visible, the one for the chosen language.
                imageLevel2Pt.enabled = true;
                imageLevel2En.enabled = false;
                break;
            case "en":
                startButtonText.text = "Play";
                optionsButtonText.text = "Options";
                optionsButtonBackText.text = "Back";
                resolutionButtonText.text = "Resolution";
                languageButtonText.text = "Language";
                saveNBackButtonText.text = "Save and Return";

                teamCategoryButtonBackText.text = "Back";
                teamSelectionButtonBackText.text = "Back";

                selectTeamText.text = "Choose Your Team";
                boysNGirlsText.text = "GIRLS\nvs\nBOYS";
                mixText.text = "MIXED\nTEAM";

                selectCategoryText.text = "Select a category";
                selectLevelText.text = "Select a level";
                levelSelectionButtonBackText.text = "Back";
                levelLockedText.text = "Comming Soon";
                resolutionText = new string[] { "LOWER", "MEDIUM", "HIGH", "ULTRA" };
                imageLevel2Pt.enabled = false;
                imageLevel2En.enabled = true;
                break;
        }
    }

    IEnumerator LoadNextScene()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(nextSceneName);
        // Holding activation lets the load run in the background. Unity reports progress up to 0.9
        // until activation is allowed.
        async.allowSceneActivation = false;
        // Waits one frame at a time until the load reaches 0.9, then lets the scene switch.
        while (async.progress < 0.9f)
        {
            yield return null;
        }
        async.allowSceneActivation = true;
    }

    void PlayAudioClick()
    {
        // When not muted, plays at full volume on top of any sound already playing on the
        // AudioSource.
        if (muteAudioClick == false)
        {
            audioSource.PlayOneShot(audioClick, 1);
        }
    }
}
