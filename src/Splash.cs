/*
 * Switches the start screen: StartButton hides the splash, login and create-user canvases and
 * shows only the existing-user canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Splash : MonoBehaviour
{

    public Canvas splash;
    public Canvas alreadyHaveUser;
    public Canvas login;
    public Canvas createUser;

    // Use this for initialization
    void Start()
    {

    }

    public void StartButton()
    {
        splash.enabled = false;
        alreadyHaveUser.enabled = true;
        login.enabled = false;
        createUser.enabled = false;
    }
}
