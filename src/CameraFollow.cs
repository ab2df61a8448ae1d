/*
 * Moves the camera toward one of several preset positions while keeping it aimed at a head object
 * that follows the player. On each physics step, if nothing blocks the line from the head to the
 * chosen preset, the camera eases toward that preset. Otherwise it eases, twice as fast, toward
 * the point where that line first hits a collider. Pressing E in Update cycles index through the
 * presets.
 */
using UnityEngine;
using UnityEngine.Profiling;

public class CameraFollow : MonoBehaviour
{
    
    public GameObject head;
    public GameObject Player;
    public GameObject[] positions;
    public float MovimentSpeed = 2f;
    private int index;
    private RaycastHit hit;

    void FixedUpdate()
    {
        head.transform.position = Player.transform.position;
        transform.LookAt(head.transform);

        if (Physics.Linecast(head.transform.position, positions[index].transform.position) == false)
        {
            // Each step covers a fraction of the remaining gap. For example, a speed of 2 with a
            // 0.02 s step moves the camera 4% of the way.
            transform.position = Vector3.Lerp(transform.position, positions[index].transform.position, MovimentSpeed * Time.deltaTime);
            Debug.DrawLine(head.transform.position, positions[index].transform.position);
        }
        else if (Physics.Linecast(head.transform.position, positions[index].transform.position, out this.hit))
        {
            transform.position = Vector3.Lerp(transform.position, hit.point, MovimentSpeed * 2 * Time.deltaTime);
            Debug.DrawLine(head.transform.position, hit.point);
        }

    }
        
    void Update()
    {
        if (Input.GetKeyDown("e") && index < positions.Length - 1)
        {
            index++;

        }
        else if (Input.GetKeyDown("e") && index >= positions.Length - 1)
        {
            // Wraps back to the first preset after the last one.
            index = 0;

        }

    }
    
}
