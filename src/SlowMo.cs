/*
 * A pickup that spins about its local X axis. When an object tagged "Player" enters its trigger,
 * it plays the optional sound, schedules its own removal and calls SlowMo on the player's
 * PlayerController.
 */
using UnityEngine;

public class SlowMo : MonoBehaviour {

    public AudioSource SomDoSlow;
    public float rotationSpeed;

    void Update()
    {
        GetComponent<Rigidbody>().transform.Rotate(rotationSpeed * Time.deltaTime, 0, 0, Space.Self);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            if (SomDoSlow)
            {
                SomDoSlow.Play();
            }

            // Removal waits 0.3 s, while the SlowMo call below runs in this same frame.
            Destroy(gameObject, 0.3f);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().SlowMo();

        }
    }

}
