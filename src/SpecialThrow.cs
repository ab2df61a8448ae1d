/*
 * Pickup spinning about its local Z axis at 200°/s. When an object tagged "Player" enters it, it
 * schedules its removal after 0.3 s and at once calls SpecialThrow on the player's
 * PlayerController.
 */
using UnityEngine;

public class SpecialThrow : MonoBehaviour {

    float rotationSpeed = 200f;
	
	void Update () {
        GetComponent<Rigidbody>().transform.Rotate(0, 0, rotationSpeed * Time.deltaTime, Space.Self);
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player")
        {

            Destroy(gameObject, 0.3f);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().SpecialThrow();

        }
    }

}
