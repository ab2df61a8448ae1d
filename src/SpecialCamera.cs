/*
 * Keeps this object at a fixed world offset from the object tagged "Player", which is looked up in
 * every LateUpdate. If no such object is found, it stays where it is.
 */
using UnityEngine;

public class SpecialCamera : MonoBehaviour {

    public GameObject player;
    public Vector3 offset;


    void LateUpdate()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        if (player)
        {
            transform.position = player.transform.position + offset;
        }
    }

}
