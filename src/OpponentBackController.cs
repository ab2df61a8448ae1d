/*
 * Drives one opponent's Animator from where the ball, the player and the floor are. Every frame
 * followBall and then followPlayer write Walk, Keeper and Turn, so followPlayer's writes win
 * within a frame. The ball's BallController is the shared state: ParentBall tells whether the
 * player, this opponent or neither holds it, and hitCollider, ballCollider and hasBeenThrown gate
 * scoring. takeBall is set from outside. Holding the ball runs CatchBallOponnent, then a timed
 * ThrowBallInterval that raises Throw, then ThrowBallOponnent, which releases the ball and re-arms
 * the cycle.
 */
using System.Collections;
using UnityEngine;

public class OpponentBackController : MonoBehaviour
{
    public GameObject playerObject;
    public GameObject ballObject;
    public GameObject spawningSystem;
    public GameObject emptyBall;
    /// <summary>
    /// Distance to the ball within which a fetching opponent stops walking; compared in followBall.
    /// </summary>
    public float distanceBall = 1;
    public float realtimeDistanceBall;
    public bool takeBall;

    private Animator animator;
    private BallController ballController;
    private SpawningController spawningController;
    private SpecialBar specialBar;

    public AudioSource audioSource;
    public AudioClip audioThrowBall, audioCollider;
    public float audioClipVolume = 0.7f;

    private float walk;
    private float back;
    private float keeper;
    private float goalie;
    private float distance;

    private float playerPositionX;
    private float opponentPositionX;
    private float opponentPositionZ;

    private float ballPositionX;
    private float ballPositionY;
    private float ballPositionZ;

    private float floorPositionZ;
    private Vector3 floorSize;
    private float floorRegionX, floorRegionZ;

    /// <summary>
    /// Gate so each LookAt coroutine starts once; the coroutine clears it after its wait, so facing
    /// is re-aimed at most every 0.5 s (ball) or 1 s (player).
    /// </summary>
    private bool firstLookAt;

    public ParticleSystem HitParticle;
    public Canvas canvasHit;
    public int canvasSeconds = 2;

    private int minThrowBallInterval,
    maxThrowBallInterval;
    /// <summary>
    /// True while no throw countdown is pending; keeps CatchBallOponnent from starting a second
    /// ThrowBallInterval before the throw.
    /// </summary>
    private bool firstThrowBallInterval;

    /// <summary>
    /// Set during the throw wind-up so followPlayer stops steering Turn toward the player.
    /// </summary>
    private bool turnLock;

    // Start is called before the first frame update
    void Start()
    {
        //GetComponent
        animator = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        ballController = ballObject.GetComponent<BallController>();
        spawningController = spawningSystem.GetComponent<SpawningController>();
        specialBar = ballObject.GetComponent<SpecialBar>();

        //Simple flag
        firstLookAt = false;
        firstThrowBallInterval = true;

        //Floor parameters
        floorSize = ballObject.GetComponent<BallController>().Floor.GetComponent<Collider>().bounds.size;
        // Half the floor size less one unit; for a floor 20 wide, floorRegionX is 9, and opponents
        // count as inside while X lies between -9 and 9.
        floorRegionX = (floorSize.x / 2) - 1;
        floorRegionZ = (floorSize.z / 2) - 1;
        floorPositionZ = ballObject.GetComponent<BallController>().Floor.GetComponent<Transform>().position.z;

        //Throw Ball
        minThrowBallInterval = ballObject.GetComponent<BallController>().minThrowBallInterval;
        maxThrowBallInterval = ballObject.GetComponent<BallController>().maxThrowBallInterval;
    }

    // Update is called once per frame
    void Update()
    {
        followBall();
        followPlayer();
    }

    void followBall()
    {
        ballPositionZ = ballObject.transform.position.z;
        ballPositionY = ballObject.transform.position.y;
        opponentPositionZ = transform.position.z;

        // Acts only while the opponent and the ball are both beyond the floor's Z position and the
        // ball is below 0.15.
        if (opponentPositionZ > floorPositionZ && ballPositionZ > floorPositionZ && ballPositionY < 0.15)
        {
            if (takeBall)
            {
                distance = Vector3.Distance(transform.position, ballObject.GetComponent<Transform>().position);

                // The opponent walks toward the ball only while it is thrown and at least
                // distanceBall away. Otherwise Walk drops to 0 on one frame, and on the next frame
                // Keeper is raised if the ball is in flight, or cleared with the opponent facing
                // -Z if it is not.
                if (distance >= distanceBall && ballObject.GetComponent<BallController>().hasBeenThrown)
                {
                    if (!firstLookAt)
                    {
                        firstLookAt = true;
                        StartCoroutine(LookAtWaiting());
                    }

                    walk = 1;
                    animator.SetFloat("Walk", walk);
                }
                else if (walk > 0)
                {
                    walk = 0;
                    animator.SetFloat("Walk", walk);
                }
                else if (ballObject.GetComponent<BallController>().hasBeenThrown)
                {
                    keeper = 1;
                    animator.SetFloat("Keeper", keeper);
                }
                else
                {
                    keeper = 0;
                    animator.SetFloat("Keeper", keeper);
                    // AngleAxis(180, up) turns the opponent's forward direction from +Z to -Z.
                    transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
                }
            }
            else
            {
                walk = 0;
                animator.SetFloat("Walk", walk);

                if (!firstLookAt)
                {
                    transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
                }
            }
        }
        else
        {
            // Ball off this side or in the air: clears Walk and Keeper, writing them only when
            // they are nonzero.
            if (walk > 0)
            {
                walk = 0;
                animator.SetFloat("Walk", walk);
            }

            if (keeper > 0)
            {
                keeper = 0;
                animator.SetFloat("Keeper", keeper);
            }
        }
    }

    void followPlayer()
    {
        //Update in other Opponents 
        if (ballObject.GetComponent<BallController>().ParentBall != emptyBall)
        {
            playerObject = GameObject.FindWithTag("Player");
        }

        playerPositionX = playerObject.GetComponent<Transform>().position.x;

        //Opponents region parameters
        opponentPositionX = transform.position.x;
        opponentPositionZ = transform.position.z;
        ballPositionX = ballObject.transform.position.x;

        // The player holds the ball: opponents back away, and the ball is flagged as the player's
        // (isOpponent false) with scoring re-armed.
        if (ballObject.GetComponent<BallController>().ParentBall == playerObject.GetComponent<PlayerController>().emptyBall)
        {
            ballObject.GetComponent<BallController>().hitCollider = true;
            ballObject.GetComponent<BallController>().ballCollider = false;
            ballObject.GetComponent<BallController>().isOpponent = false;

            // Both bounds apply, so the tighter one wins; with floorRegionZ at 14, the opponent
            // backs up while Z is below floorPositionZ + 8.
            if (opponentPositionZ < floorPositionZ + 8 && opponentPositionZ < floorPositionZ + floorRegionZ) //Go to back
            {
                walk = -1;
                animator.SetFloat("Walk", walk);
            }
            else
            {
                back = 0;
                animator.SetFloat("Walk", back);
            }

            // Within 1.5 units of the ball in X and inside the floor region, Turn gets a random
            // value in [-1, 1] each frame; outside the region a fixed turn of -0.2 or 0.2 is
            // applied.
            if ((opponentPositionX < ballPositionX + 1.5) && (opponentPositionX > ballPositionX - 1.5) && (opponentPositionX > -floorRegionX) && (opponentPositionX < floorRegionX))
            {
                animator.SetFloat("Turn", Random.Range(-1f, 1f));
            }
            else if (opponentPositionX < -floorRegionX) //Out Floor region
            {
                animator.SetFloat("Turn", -0.2f);
            }
            else if (opponentPositionX > floorRegionX)
            {
                animator.SetFloat("Turn", 0.2f);
            }
            else
            {
                animator.SetFloat("Turn", 0);
            }
        }
        else if (ballObject.GetComponent<BallController>().ParentBall == emptyBall)
        {
            ballObject.GetComponent<BallController>().hitCollider = true;
            ballObject.GetComponent<BallController>().ballCollider = false;
            ballObject.GetComponent<BallController>().isOpponent = true;

            // This opponent holds the ball: it walks while more than 5 units beyond the floor's Z
            // position, and otherwise stands as keeper facing -Z, turning to line up with the
            // player in X.
            if (opponentPositionZ > floorPositionZ + 5) // Go to ball
            {
                if (!firstLookAt)
                {
                    firstLookAt = true;
                    StartCoroutine(LookAtPlayerWaiting());
                    ballObject.GetComponent<BallController>().StopBallParticle();
                }

                walk = 1;
                animator.SetFloat("Walk", walk);
            }
            else //Opponent is Keeper
            {
                walk = 0;
                animator.SetFloat("Walk", walk);
                transform.rotation = Quaternion.AngleAxis(180, Vector3.up);

                if (!turnLock)
                {
                    // Lines up using a one-unit window: with the player at X 2.0, the opponent
                    // turns while its X is below 2.0 or above 3.0 and stops in between.
                    if (opponentPositionX < playerPositionX)
                    {
                        animator.SetFloat("Turn", -0.2f);
                    }
                    else if (opponentPositionX > playerPositionX + 1.0f)
                    {
                        animator.SetFloat("Turn", 0.2f);
                    }
                    else
                    {
                        animator.SetFloat("Turn", 0f);

                        if (!ballObject.GetComponent<BallController>().hasBeenThrown)
                        {
                            goalie = 1;
                        }
                        else
                        {
                            goalie = 0;
                        }
                    }
                }
            }
        }
        else
        {
            // Ball held by another opponent or loose: a low ball disables hit scoring and stops
            // its particle, and the checks below then override Walk in order, so the last one that
            // matches decides.
            if (ballPositionY < 0.15)
            {
                ballObject.GetComponent<BallController>().hitCollider = false;
                ballObject.GetComponent<BallController>().StopBallParticle();
            }

            if (opponentPositionZ < floorPositionZ + 1)
            {
                animator.SetFloat("Walk", -1);
            }

            if (opponentPositionZ > floorPositionZ + 5 && ballPositionZ < floorPositionZ) //Invalid region
            {
                animator.SetFloat("Walk", 0);
            }

            if (opponentPositionZ > floorPositionZ + floorRegionZ && walk < 0 && ballPositionY < 0.15) //Opponent Out a FloorRegion in Z
            {
                animator.SetFloat("Walk", 0);
            }

            if (ballObject.GetComponent<BallController>().hasBeenThrown && ballPositionY > 0.15) //In a Middle of Game
            {
                animator.SetFloat("Walk", 0);
            }

            animator.SetFloat("Turn", 0);
        }
    }

    public void CatchBallOponnent()
    {
        //Set Ball
        ballObject.GetComponent<BallController>().ParentBall = emptyBall;
        // Freezes everything on the held ball except its Z position.
        ballObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll & ~RigidbodyConstraints.FreezePositionZ;
        ballObject.GetComponent<BallController>().hasBeenThrown = false;
        takeBall = false;

        if (firstThrowBallInterval)
        {
            StartCoroutine(ThrowBallInterval());
        }
    }

    public IEnumerator ThrowBallInterval()
    {
        firstThrowBallInterval = false;

        //wait and set
        yield return new WaitForSeconds(Random.Range(minThrowBallInterval, maxThrowBallInterval));

        // Throws only if this opponent still holds the ball after the wait; turnLock freezes
        // steering through the wind-up.
        if (ballObject.GetComponent<BallController>().ParentBall == emptyBall)
        {
            turnLock = true;
            animator.SetFloat("Turn", 0f);
            goalie = 1;
            animator.SetFloat("Throw", goalie);
        }

    }

    public void ThrowBallOponnent()
    {
        StartCoroutine(PlayAudioThrowBall());

        goalie = 0;
        animator.SetFloat("Throw", goalie);
        //Lauch Ball
        ballObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        ballObject.GetComponent<BallController>().ReleaseBall();

        transform.rotation = Quaternion.AngleAxis(180, Vector3.up);

        // Re-arms the catch cycle and replaces an OpponentSorted tag with the plain one.
        firstThrowBallInterval = true;
        turnLock = false;
        this.tag = "Opponent";

        //Clear coins
        spawningController.coinSpawn.GetComponent<CoinSpawn>().DestroyCoins();
    }

    void OnTriggerEnter(Collider other)
    {
        if ((other.tag == "Ball"))
        {
            if (ballObject.GetComponent<BallController>().hitCollider)
            {
                // Scores only for a ball in flight that this opponent did not throw; setting
                // ballCollider just below makes a single throw count once.
                if (ballObject.GetComponent<BallController>().ParentBall != emptyBall && ballObject.GetComponent<BallController>().hasBeenThrown)
                {
                    if (!ballObject.GetComponent<BallController>().ballCollider)
                    {
                        specialBar.incSpecial();

                        ballObject.GetComponent<Rigidbody>().useGravity = true;
                        ballObject.GetComponent<BallController>().ballCollider = true;
                        ballObject.GetComponent<ScoreController>().AddScorePlayer(ballObject.GetComponent<ScoreController>().score);
                        StartCoroutine(PlayHit());
                        StartCoroutine(ShowCanvas());
                        ballObject.GetComponent<ScoreController>().UpdateScorePlayerUI();

                        //Clear coins
                        spawningController.coinSpawn.GetComponent<CoinSpawn>().DestroyCoins();
                        spawningController.coinSpawn.GetComponent<CoinSpawn>().CreateCoins(transform.name);
                    }
                }
            }
        }

        if (other.tag == "Opponent")
        {
            // Touching another opponent nudges Walk and Turn with random values for 0.5 s, then
            // zeroes them.
            StartCoroutine(WalkSoft());
            StartCoroutine(TurnSoft());
        }
    }

    IEnumerator TurnSoft()
    {
        animator.SetFloat("Turn", Random.Range(-1f, 1f));
        yield return new WaitForSeconds(0.5f);
        animator.SetFloat("Turn", 0);
    }

    IEnumerator WalkSoft()
    {
        animator.SetFloat("Walk", Random.Range(-1f, 1f));
        yield return new WaitForSeconds(0.5f);
        animator.SetFloat("Walk", 0);
    }

    IEnumerator LookAtWaiting()
    {
        transform.LookAt(ballObject.transform);
        yield return new WaitForSeconds(0.5f);
        firstLookAt = false;
    }

    IEnumerator LookAtPlayerWaiting()
    {
        transform.LookAt(playerObject.transform);
        yield return new WaitForSeconds(1f);
        firstLookAt = false;
    }

    IEnumerator PlayAudioThrowBall()
    {
        // Plays the throw clip 0.3 quieter than a hit: 0.4 at the default volume of 0.7.
        audioSource.PlayOneShot(audioThrowBall, audioClipVolume - 0.3f);
        yield return new WaitForSeconds(1);
    }

    IEnumerator PlayHit()
    {
        HitParticle.Play();
        animator.SetFloat("Interact", 1);
        audioSource.PlayOneShot(audioCollider, audioClipVolume);
        yield return new WaitForSeconds(1);
        animator.SetFloat("Interact", 0);
        HitParticle.Stop();
    }

    IEnumerator FirstLookAtTimeout()
    {
        yield return new WaitForSeconds(1);
    }

    IEnumerator ShowCanvas()
    {
        canvasHit.enabled = true;
        // The hit canvas stays up for canvasSeconds, 2 by default.
        yield return new WaitForSeconds(canvasSeconds);
        canvasHit.enabled = false;
    }

}
