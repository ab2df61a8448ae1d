/*
 * Spinning pickup that, when a Player-tagged collider enters, plays a sound, removes itself after
 * 0.3 seconds and calls SuperSpeed on the PlayerController of the object tagged Player.
 */
using UnityEngine;

public class SuperSpeed : MonoBehaviour
{
    public AudioSource SomDoSpeed;

    public float velocidade = 200f;

    void Update()
    {
        this.GetComponent<Rigidbody>().transform.Rotate(0, velocidade * Time.deltaTime, 0);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            SomDoSpeed.Play();
            Destroy(gameObject, 0.3f);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().SuperSpeed();
        }
    }
}
