/*
 * Switches the global time scale between slow motion (slowDownFactor, or a fixed 0.3) and normal
 * speed 1.
 */
using UnityEngine;

public class BulletTime : MonoBehaviour
{
    public float slowDownFactor = 0.05f;
    public float slowDownLenght = 2f;
    
    public void SloMo()
    {
        Time.timeScale = slowDownFactor;
    }

    public void TalariaSloMo()
    {
        Time.timeScale = 0.3f;
    }

    public void SloMoOFF()
    {
        Time.timeScale = 1f;
    }
    
}
