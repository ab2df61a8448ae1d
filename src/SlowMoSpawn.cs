/*
 * When CreateObject is called, as SpawningController does, creates a copy of spawnObject at
 * spawnPoint's position and rotation.
 */
using UnityEngine;

public class SlowMoSpawn : MonoBehaviour {

    public Transform spawnPoint;
    public GameObject spawnObject;

    public void CreateObject()
    {
        Instantiate(spawnObject, spawnPoint.transform.position, spawnPoint.transform.rotation);
    }

}
