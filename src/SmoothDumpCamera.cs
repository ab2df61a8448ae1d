/*
 * Follow camera. Each Update it damps its yaw toward the target's with SmoothDampAngle. It then
 * places itself at the target plus a (0, height, −distance) offset, rotated by angle on X and by
 * the damped yaw, and looks at the target.
 */
using UnityEngine;

public class SmoothDumpCamera : MonoBehaviour {

    public Transform target;
    public float angle = 0;
    public float height = 1f;
    public float distance = 3f;
    public float smooth = 0.3f;
    /// <summary>
    /// SmoothDampAngle updates this between frames, so it must persist as a field.
    /// </summary>
    private float velocity = 0.0f;

    void Start()
    {
        if (!target)
            return;

        transform.position = target.position;
    }

    void Update()
    {
        if (!target)
            return;

        // smooth is roughly the time in seconds to catch up with the target's yaw.
        float yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref velocity, smooth);

        Vector3 pos = target.position;
        // With angle 0, yaw 90, height 1 and distance 3, the camera sits 1 above the target and 3
        // along −X from it.
        pos += Quaternion.Euler(angle, yAngle, 0) * new Vector3(0, height, -distance);

        transform.position = pos;
        transform.LookAt(target);
    }

    public void SetTarget(Transform transform)
    {
        target = transform;
    }

}
