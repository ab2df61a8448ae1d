/*
 * Turns the shooter model each frame. While the ball's isTracking flag is set, it faces the ball's
 * Specialtarget. While the ball's ParentBall equals the player's emptyBall, it is pitched about X
 * by the player's Z distance from the floor position read in Start. It needs a parent object with
 * a PlayerController, and a ballObject whose BallController has its Floor set.
 */
using UnityEngine;

public class ShooterController : MonoBehaviour
{

    public GameObject ballObject;
    private GameObject playerObject;
    private Vector3 target;
    private bool tracking;
    private Animator animator;
    private float playerPositionX;
    private float playerPositionZ;
    private float floorPositionX;
    private float floorPositionZ;

    void Start()
    {
        // The parent object is treated as the player and must carry a PlayerController.
        playerObject = transform.parent.gameObject;
        animator = GetComponent<Animator>();
        floorPositionZ = ballObject.GetComponent<BallController>().Floor.GetComponent<Transform>().position.z;
        floorPositionX = ballObject.GetComponent<BallController>().Floor.GetComponent<Transform>().position.z;
    }

    void Update()
    {

        tracking = ballObject.GetComponent<BallController>().isTracking;

        if (tracking == true)
        {
            target = ballObject.GetComponent<BallController>().Specialtarget;
            transform.LookAt(target);
        }

        // When this holds, it overrides any LookAt from the tracking branch in the same frame.
        if (ballObject.GetComponent<BallController>().ParentBall == playerObject.GetComponent<PlayerController>().emptyBall)
        {

            playerPositionX = playerObject.transform.position.x;
            playerPositionZ = playerObject.transform.position.z;

            // The pitch in degrees equals the Z offset: a player at z 5 and floor at z 2 gives a
            // 3° rotation about X.
            transform.rotation = Quaternion.Euler(playerPositionZ - floorPositionZ, 0, 0);
        }

    }

}
