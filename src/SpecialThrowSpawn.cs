/*
 * When CreateObject is called, instantiates spawnObject at spawnPoint's position and rotation;
 * rotationSpeed is not read here.
 */
using UnityEngine;

public class SpecialThrowSpawn : MonoBehaviour {

    public Transform spawnPoint;
    public GameObject spawnObject;
    public float rotationSpeed = 200f;

    public void CreateObject()
    {
        Instantiate(spawnObject, spawnPoint.transform.position, spawnPoint.transform.rotation);
    }

}
