/*
 * Chase camera updated in LateUpdate, after the target has moved. It eases its yaw toward the
 * target's yaw and its height toward the target's height plus height. It then sits distance behind
 * the target along that yaw and looks at it. With no target it does nothing until SetTarget
 * supplies one.
 */
using UnityEngine;

public class SmoothCamera : MonoBehaviour {

    [SerializeField] private Transform target;
    [SerializeField] private float distance = 4.0f;
    [SerializeField] private float height = 1.0f;
    [SerializeField] private float rotationDamping = 35.0f;
    [SerializeField] private float heightDamping = 25.0f;

    private void Start()
    {
        if (!target)
            return;

        // Starts at the target itself; the first LateUpdate moves it out to the offset.
        transform.position = target.position;
    }

    private void LateUpdate()
    {
        if (!target)
            return;

        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // The blend factor is damping × (1 − e^(−20·dt)). At 60 fps that is 35 × 0.283 ≈ 9.9, and
        // LerpAngle and Lerp clamp it to 1. So with these defaults the wanted yaw and height are
        // reached every frame, and only damping below about 3.5 eases at that frame rate.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * (1f - Mathf.Exp(-20.0f * Time.deltaTime)));
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * (1f - Mathf.Exp(-20.0f * Time.deltaTime)));

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        transform.position = target.position;
        // The offset is applied backwards along the eased yaw only, so the target's pitch and roll
        // don't move the camera.
        transform.position -= currentRotation * Vector3.forward * distance;
        // The height is replaced by the eased value rather than taken from the target.
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
        transform.LookAt(target);

    }

    /// <summary>
    /// The parameter hides the component's own transform property; only the target field is set.
    /// </summary>
    public void SetTarget(Transform transform)
    {
        target = transform;
    }

}
