/*
 * Slides a UI element from startPos to the local position it had at Start, following posCurve over
 * animTime seconds. MakeAnim runs the MoveButtons coroutine. Start must capture the end position
 * before any animation moves the element.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class UIAnimation : MonoBehaviour
{
    [Space(10)]

    [Header("Position")]
    public Vector3 startPos;
    public AnimationCurve posCurve;
    private Vector3 endPos;
    public float animTime = 1f;

    void Start()
    {
        SetupVariables();
    }

    void SetupVariables()
    {
        endPos = transform.localPosition;
    }

    public IEnumerator MoveButtons()
    {
        //Move
        transform.localPosition = startPos;

        float time = 0f;
        float percent = 0f;

        // Uses real time since startup, so the slide still runs when Time.timeScale is 0 or
        // reduced.
        float lastTime = Time.realtimeSinceStartup;

        do
        {
            time += Time.realtimeSinceStartup - lastTime;
            lastTime = Time.realtimeSinceStartup;

            percent = Mathf.Clamp01(time / animTime);

            // LerpUnclamped lets curve values above 1 or below 0 overshoot the path; a curve value
            // of 1.1 puts the element 10 % beyond endPos.
            transform.localPosition = Vector3.LerpUnclamped(startPos, endPos, posCurve.Evaluate(percent));

            yield return null;

        } while (percent < 1f);

        // Snaps to the exact end position once the loop finishes.
        transform.localPosition = endPos;
        yield return null;
    }
    
    public void MakeAnim()
    {
        StartCoroutine(MoveButtons());
    }
}
