using System.Collections;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
              
    /// <summary>
    /// Run with StartCoroutine; each frame picks x and y within ±magnitude and keeps the original
    /// z, and at the end the original position is restored.
    /// </summary>
    public IEnumerator Shake(float duration, float magnitude)
    {

        Vector3 originalPos = transform.localPosition;

        float elapsed = 0.0f;

        while(elapsed < duration)
        {
            float x = Random.Range(-1f,1f) * magnitude;
            float y = Random.Range(-1f,1f) * magnitude;

            transform.localPosition = new Vector3(x, y, originalPos.z);
            elapsed += Time.deltaTime;

            yield return null;
        }

        transform.localPosition = originalPos;
    }
}
