/*
 * Creates one super speed pickup at the spawn point's position and rotation each time CreateObject
 * is called.
 */
using UnityEngine;

public class SuperSpeedSpawn : MonoBehaviour
{
    public Transform spawnPoint;
    public GameObject superSpeedObject;

    public void CreateObject()
    {
        Instantiate(superSpeedObject, spawnPoint.position, spawnPoint.rotation);
    }
    
}
