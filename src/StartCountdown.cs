/*
 * Counts down from 3 on screen, then shows a go message in Portuguese or English depending on the
 * saved language. About 0.6 s later it deactivates its own object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StartCountdown : MonoBehaviour {

    public Text countText;
    private float countSec = 3.0f;
    private string languagePrefs = "pt-BR";

    void Start () {
        countSec = Mathf.Clamp(countSec, 0.0f, 3.0f);
        if (PlayerPrefs.HasKey("LanguagePrefs"))
        {
            languagePrefs = PlayerPrefs.GetString("LanguagePrefs");
        }
    }

    void Update () {
        // The display rounds: 2.4 shows 2 and 1.4 shows 1. Once the count reaches 0.6, the go text
        // replaces it, so 0 is never shown.
        if (countSec > 0.6)
        {
            countSec -= Time.deltaTime;
            countText.text = Mathf.RoundToInt(countSec).ToString();
        }

        if (countSec <= 0.6)
        {
            // Any language other than "pt-BR", including no saved choice after the pt-BR default,
            // falls to... no: any saved language other than "pt-BR" gets the English text; with no
            // saved key the pt-BR default applies.
            if(languagePrefs == "pt-BR")
            {
                countText.text = "VAI!";
            }
            else
            {
                countText.text = "GO!";
            }
            

            // Started on every frame once the count ends, until the object is disabled; the first
            // coroutine to finish deactivates it.
            StartCoroutine(DisableCanvas());
        }

    }

    IEnumerator DisableCanvas()
    {
        yield return new WaitForSeconds(0.6f);
        gameObject.SetActive(false);
    }
}
