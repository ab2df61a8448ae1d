/*
 * Options panel for the pause menu: fills the quality dropdown from the project's quality levels.
 * On Save it stores volume and quality in PlayerPrefs, applies them with a full-screen resolution,
 * then hides itself and shows the pause canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuOptions : MonoBehaviour
{
    public Canvas MenuPause;
    public Slider SliderVolume;
    public Dropdown Resolutions;
    public Dropdown Qualities;

    private Resolution[] supportedResolutions;

    void Awake()
    {
       // Captured once; Save indexes this array by the Resolutions dropdown value, so the
       // dropdown's entries must follow this order.
       supportedResolutions = Screen.resolutions;
       LoadQualities();
    }

    void Update()
    {

    }

    public void Save()
    {

        PlayerPrefs.SetFloat("Volume", SliderVolume.value);
        PlayerPrefs.SetInt("GraphicQuality", Qualities.value);

        AudioListener.volume = PlayerPrefs.GetFloat("Volume");
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("GraphicQuality"));
        Screen.SetResolution(supportedResolutions[Resolutions.value].width, supportedResolutions[Resolutions.value].height, true);

        GetComponent<Canvas>().enabled = false;
        MenuPause.enabled = true;

    }

    private void LoadQualities()
    {
        Qualities.options.Clear();

        string[] deviceQualities = QualitySettings.names;
        // Filling in QualitySettings.names order makes each option's index equal its quality
        // level, which Save passes straight to SetQualityLevel.
        for (int i = 0; i < deviceQualities.Length; i++)
        {
            Qualities.options.Add(new Dropdown.OptionData { text = deviceQualities[i] });
        }

        Qualities.captionText.text = "Qualidade";
    }
}
