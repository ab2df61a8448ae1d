/*
 * Plays a click clip whenever the button on the same object is pressed, using an AudioSource it
 * adds in Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonClicker : MonoBehaviour
{
    public AudioClip click;

    /// <summary>
    /// Both properties look the component up on every access instead of caching it.
    /// </summary>
    Button button { get { return GetComponent<Button>(); } }
    AudioSource source { get { return GetComponent<AudioSource>(); } }

    void Start()
    {
        // The source property finds this added AudioSource, so the component has to exist before
        // the next lines use source.
        gameObject.AddComponent<AudioSource>();
        source.clip = click;
        source.playOnAwake = false;
        button.onClick.AddListener(() => PlaySound()); 
    }

    void PlaySound()
    {
        source.PlayOneShot(click);
    }
}
