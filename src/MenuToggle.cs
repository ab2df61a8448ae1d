/*
 * Opens and closes the pause menu. Each toggle flips the menu canvas and sets the time scale,
 * audio pause, gameplay UI and both blur cameras to match, then refreshes the wallet label.
 */
using UnityEngine;
using UnityEngine.UI;
using SuperBlur;

public class MenuToggle : MonoBehaviour
{
    public Canvas MainMenu;
    public Canvas UI;
    public SuperBlurFast Camera;
    public SuperBlurFast CameraSpecial;
    public Text Balance;
    public GameObject resumeBtn;
    public GameObject exitBtn;


    private UIAnimation resumeBtnAnim, exitBtnAnim;

    // Start is called before the first frame update
    void Start()
    {
        resumeBtnAnim = resumeBtn.GetComponent<UIAnimation>();
        exitBtnAnim = exitBtn.GetComponent<UIAnimation>();

        MainMenu.enabled = false;
        Camera.enabled = false;
        CameraSpecial.enabled = false;
        AudioListener.pause = false;
    }

    public void ToogleMainMenu()
    {
        var state = !MainMenu.enabled;

        MainMenu.enabled = state;

        resumeBtnAnim.MakeAnim();
        exitBtnAnim.MakeAnim();

        // A time scale of 0 freezes scaled-time gameplay while the menu is open.
        Time.timeScale = state ? 0 : 1;
        AudioListener.pause = state;
        UI.enabled = !state;
        Camera.enabled = state;
        CameraSpecial.enabled = state;

        // Reads the saved "Carteira" integer, which PlayerPrefs returns as 0 when the key is
        // missing, giving "Q$: 0".
        Balance.text = "Q$: " + PlayerPrefs.GetInt("Carteira");
    }

}
