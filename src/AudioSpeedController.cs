/*
 * Keeps the assigned audio source's pitch equal to the global time scale on every frame, so slow
 * motion also lowers the sound.
 */
using UnityEngine;

public class AudioSpeedController : MonoBehaviour
{
	public AudioSource audio;
	
	void Update()
	{
		if (audio != null)
		{
			audio.pitch = Time.timeScale;
		}
	}
}
