/*
 * Activates one display model chosen at random. The integer Range excludes its upper bound, so the
 * index always falls within the array.
 */
using UnityEngine;

public class LobbyCharacterDisplay : MonoBehaviour
{
    public GameObject[] displayModel;
    GameObject currentModel;
    private int modelIndex;

    void Start()
    {
        modelIndex = Random.Range(0,displayModel.Length);
     
        currentModel = displayModel[modelIndex];
        currentModel.SetActive(true);
    
    }

}
