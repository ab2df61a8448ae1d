/*
 * Stores the shooter whose position and rotation BallController launches a held ball from.
 */
using UnityEngine;

public class EmptyBallController : MonoBehaviour
{
    public GameObject shooter;

    void Start()
    {
      
    }

    void Update()
    {
        
    }
}
