/*
 * Drives the Animator "Walk" and "Turn" parameters of a teammate that the user is not controlling.
 * It only acts while the object is tagged "Partner", because PartnersGroupController moves the
 * "Player" and "Partner" tags between teammates. When the ball has a ParentBall and is past the
 * floor's Z position, the partner backs away to a limit and sways while it is near the ball's X.
 * Otherwise it reacts to where the "Player"-tagged teammate stands. Start reads the floor bounds
 * once through the ball's BallController, so ballObject must be assigned before Start runs.
 */
using UnityEngine;

public class PartnerController : MonoBehaviour
{
    public GameObject ballObject;

    private Animator animator;

    private float walk;

    private float partnerPositionX;
    private float partnerPositionZ;

    private float ballPositionX;
    private float ballPositionY;
    private float ballPositionZ;

    private float floorPositionZ;
    private Vector3 floorSize;
    /// <summary>
    /// Half the floor's width or depth minus 1 gives an inner margin. For example, a floor 20 units
    /// wide gives floorRegionX = 9, so the allowed X range is -9 to 9.
    /// </summary>
    private float floorRegionX;
    private float floorRegionZ;

    private GameObject playerObject;
    private float playerPositionX;
    private float playerPositionZ;

    void Start()
    {
        animator = GetComponent<Animator>();
        floorSize = ballObject.GetComponent<BallController>().Floor.GetComponent<Collider>().bounds.size;
        floorRegionX = floorSize.x / 2 - 1;
        floorRegionZ = floorSize.z / 2 - 1;
        floorPositionZ = ballObject.GetComponent<BallController>().Floor.GetComponent<Transform>().position.z;
    }

    void Update()
    {
        // The tag check is what turns this behaviour off when the group controller promotes this
        // teammate to "Player".
        if (tag == "Partner")
        {
            followOpponent();
        }
    }

    public void followOpponent()
    {
        partnerPositionX = transform.position.x;
        partnerPositionZ = transform.position.z;

        ballPositionX = ballObject.transform.position.x;
        ballPositionY = ballObject.transform.position.y;
        ballPositionZ = ballObject.transform.position.z;

        // The lookup runs on every call because the "Player" tag can move to another teammate
        // between frames.
        playerObject = GameObject.FindWithTag("Player");

        playerPositionX = playerObject.transform.position.x;
        playerPositionZ = playerObject.transform.position.z;

        // This branch runs when the ball has a parent and lies on the far side of the floor's
        // centre Z.
        if (ballObject.GetComponent<BallController>().ParentBall != null && ballPositionZ > floorPositionZ)
        {
            // The partner walks backward until it reaches 7 units before the floor centre or the
            // back margin, whichever comes first. With the floor at Z 0 and floorRegionZ 9, it
            // walks back while Z > -7 and stops at -7.
            if (partnerPositionZ > floorPositionZ - 7 && partnerPositionZ > -floorRegionZ)
            {
                walk = -1;
                animator.SetFloat("Walk", walk);
            }
            else
            {
                animator.SetFloat("Walk", 0);
            }

            // Within 1.5 units of the ball's X and inside the side margins, a new random turn in
            // [-1, 1] is chosen every frame. Past a margin, a turn of ±0.2 steers it back inward.
            if (partnerPositionX < ballPositionX + 1.5 && partnerPositionX > ballPositionX - 1.5 && partnerPositionX > -floorRegionX && partnerPositionX < floorRegionX)
            {
                animator.SetFloat("Turn", Random.Range(-1.0f, 1.0f));
            }
            else if (partnerPositionX < -floorRegionX)
            {
                animator.SetFloat("Turn", 0.2f);
            }
            else if (partnerPositionX > floorRegionX)
            {
                animator.SetFloat("Turn", -0.2f);
            }
            else
            {
                animator.SetFloat("Turn", 0);
            }
        }
        else
        {
            // This matches when the player is on the near half, is up to 2 units to the partner's
            // right on X, and is just ahead of the partner by less than 0.25 on Z.
            if (playerPositionZ < floorPositionZ && partnerPositionX < playerPositionX && partnerPositionX + 2f > playerPositionX && partnerPositionZ < playerPositionZ && partnerPositionZ + 0.25 > playerPositionZ)
            {
                if (partnerPositionZ > floorPositionZ - 7 && partnerPositionZ > -floorRegionZ)
                {
                    walk = -2;
                    animator.SetFloat("Walk", walk);
                }
                else
                {
                    // At the back limit the sign flips, so the partner walks forward at 2 instead
                    // of backing off.
                    walk = 2;
                }

                animator.SetFloat("Walk", walk);
            }
            else if (playerPositionZ < floorPositionZ && partnerPositionX > playerPositionX && partnerPositionX - 2f < playerPositionX && partnerPositionZ < playerPositionZ && partnerPositionZ + 0.25 > playerPositionZ)
            {
                // This is the mirror case, with the player up to 2 units to the partner's left.
                if (partnerPositionZ > floorPositionZ - 7 && partnerPositionZ > -floorRegionZ)
                {
                    walk = -2;
                    animator.SetFloat("Walk", walk);
                }
                else
                {
                    walk = 2;
                }

                animator.SetFloat("Walk", walk);
            }
            else if (playerPositionZ < floorPositionZ && partnerPositionX + 0.5 > playerPositionX && partnerPositionX - 0.25 < playerPositionX && partnerPositionZ - 0.5 < playerPositionZ && partnerPositionZ + 0.8 > playerPositionZ)
            {
                // Reached when the player is within (-0.25, +0.5) of the partner on X and within
                // (-0.5, +0.8) on Z. The partner turns toward X = 0, so a partner at X 3 turns
                // -0.2.
                if (partnerPositionX > 0)
                {
                    animator.SetFloat("Turn", -0.2f);
                }
                else
                {
                    animator.SetFloat("Turn", 0.2f);
                }
            }
            else
            {
                // With no case matched, both parameters are zeroed and the partner stands still.
                animator.SetFloat("Turn", 0);
                animator.SetFloat("Walk", 0);
            }
        }
    }
}
