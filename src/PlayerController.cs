/*
 * Controls the user's teammate. Each frame it feeds the cross-platform "Horizontal" and "Vertical"
 * axes into the Animator, then runs the catch, throw and roll logic from flags set by the public
 * button methods. The catch path runs SetCatchButtonClick, then walking or a "Keeper" pose, then
 * CatchBall (which sets catchButtonUp). The throw path runs SetThrowButtonClick, then
 * ThrowBallAnimator, then ThrowBall. CatchBall and ThrowBall attach and release the ball through
 * BallController and Rigidbody constraints. OnTriggerEnter counts a hit on this player by a thrown
 * ball, and the power-ups are 3-second coroutines on the Animator "Speed" parameter.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerController : MonoBehaviour
{
    public GameObject mainCamera;
    public CameraShake cameraShake;

    public GameObject ballObject;
    public GameObject emptyBall;
    public GameObject Shooter;
    public GameObject targetPoint;

    public float audioClipVolume = 0.7f;

    // Basic Sounds
    public AudioSource audioSource;
    public AudioClip audioThrowBall;
    public AudioClip audioCollider;

    /// <summary>
    /// Only PlayAudioInvasion clears this. While it is true, Update stops passing the vertical axis
    /// to "Walk".
    /// </summary>
    private bool isInvasion;

    private Animator animator;

    private BallController ballController;

    /// <summary>
    /// Set by PartnersGroupController when this teammate is chosen to take the ball.
    /// </summary>
    public bool takeBall;
    public float realtimeDistanceBall;

    public float distance;

    /// <summary>
    /// While the ball is in flight and at least this far away, catching means walking toward it.
    /// Closer than this, the keeper pose is used instead.
    /// </summary>
    public float distanceBall = 1f;

    // Walk Variables
    private float walk;
    private float keeper;
    private float goalie;
    private float roll;

    private float vertical;
    private float horizontal;

    // Control Variables
    public string catchButton = "Jump";
    public string throwButton = "Jump";
    public string rollButton = "Fire2";

    /// <summary>
    /// Set by CatchBall, so a throw can only start once the ball is held.
    /// </summary>
    private bool catchButtonUp;
    private bool throwButtonUp;

    private bool catchButtonDown;
    private bool rollButtonDown;

    private bool firstLookAt;

    // Player positions
    private float playerPositionZ;
    private float playerPositionX;

    // Floor variables
    private float ballPositionX;
    private float ballPositionY;
    private float ballPositionZ;

    private float floorPositionZ;
    private Vector3 floorSize;
    private float floorRegionX;
    private float floorRegionZ;

    private Vector2 touchOrigin = -Vector2.one;

    public GameObject mobileJoystick;

    public ParticleSystem HitParticle;
    public ParticleSystem SpeedParticle;

    public ParticleSystem specialParticle;
    public AudioSource chargingAudio;

    public Canvas canvasHit;
    public int canvasSeconds = 2;

    void Start()
    {
        animator = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        ballController = ballObject.GetComponent<BallController>();

        firstLookAt = false;

        floorSize = ballObject.GetComponent<BallController>().Floor.GetComponent<Collider>().bounds.size;
        floorPositionZ = ballObject.GetComponent<BallController>().Floor.GetComponent<Transform>().position.z;
        floorRegionX = floorSize.x / 2 - 1;
        floorRegionZ = floorSize.z / 2 - 1;
    }

    void Update()
    {
        horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
        vertical = CrossPlatformInputManager.GetAxis("Vertical");

        playerPositionX = transform.position.x;
        playerPositionZ = transform.position.z;

        // Within 1 unit of the floor centre's Z, input is overridden and the player walks
        // backward. With the floor at Z 0, a player at Z -0.5 gets Walk -1.
        if (playerPositionZ > floorPositionZ - 1)
        {
            animator.SetFloat("Walk", -1f);
        }
        else if (!isInvasion)
        {

            animator.SetFloat("Walk", vertical);
        }

        // Turning always follows the horizontal axis, even while "Walk" is forced.
        animator.SetFloat("Turn", horizontal);

        UpdatePlayerController();
    }

    void UpdatePlayerController()
    {
        ballPositionX = ballObject.transform.position.x;
        ballPositionY = ballObject.transform.position.y;
        ballPositionZ = ballObject.transform.position.z;

        distance = Vector3.Distance(transform.position, ballObject.GetComponent<Transform>().position);

        // The catch sequence keeps running each frame until the reset branch below clears
        // catchButtonDown.
        if (catchButtonDown)
        {
            // Facing the ball is refreshed at most once per second through LookAtWaiting, while
            // the player walks forward.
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
            else
            {
                // The first frame in range only stops the walk, and the keeper pose starts on the
                // next frame.
                if (walk > 0)
                {
                    walk = 0;
                    animator.SetFloat("Walk", walk);
                }
                else
                {
                    // While the ball is still flagged as thrown, the keeper pose holds. After
                    // CatchBall clears hasBeenThrown, the else branch resets the pose, sets the
                    // yaw to 0 and ends the sequence.
                    if (ballObject.GetComponent<BallController>().hasBeenThrown)
                    {
                        catchButtonUp = false;
                        keeper = 1;
                        animator.SetFloat("Keeper", keeper);
                    }
                    else
                    {
                        if (keeper > 0)
                        {
                            keeper = 0;
                            animator.SetFloat("Keeper", keeper);
                            transform.rotation = Quaternion.AngleAxis(0, Vector3.up);

                            firstLookAt = false;

                            catchButtonDown = false;

                        }

                    }
                }
            }
        }

        if (throwButtonUp)
        {
            // The throw needs the ball held (its parent is emptyBall) and not yet released. While
            // throwButtonUp stays true, the parameter and force are reapplied every frame.
            if (ballObject.GetComponent<BallController>().ParentBall == emptyBall && !ballObject.GetComponent<BallController>().hasBeenThrown)
            {
                goalie = 1;
                ThrowBallAnimator(goalie, true);
            }
        }
        else if (goalie > 0)
        {
            // After ThrowBall clears throwButtonUp, both throw parameters return to 0 on the next
            // frame.
            goalie = 0;
            animator.SetFloat("Throw", goalie);
            animator.SetFloat("ThrowSpecial", goalie);
        }

        // Rolling is only allowed while the ball is not held. "Roll" stays at 1 until
        // ExitRollButtonClick.
        if (ballObject.GetComponent<BallController>().ParentBall != emptyBall && rollButtonDown)
        {
            roll = 1;
            animator.SetFloat("Roll", roll);
        }
    }

    public void SetCatchButtonClick()
    {
        // A catch request is accepted only when the ball is on the near side and lower than 0.15.
        // Otherwise the click does nothing.
        if (ballPositionZ <= floorPositionZ && ballPositionY < 0.15)
        {
            catchButtonDown = true;
        }

    }

    public void SetThrowButtonClick()
    {
        // The joystick rig is disabled for the duration of the throw, and ThrowBall enables it
        // again.
        if (catchButtonUp && !throwButtonUp)
        {
            mobileJoystick.GetComponent<MobileControlRig>().enabled = false;

            catchButtonUp = false;
            throwButtonUp = true;
        }
    }

    public void SetRollButtonClick()
    {
        rollButtonDown = true;
    }

    public void ExitRollButtonClick()
    {
        rollButtonDown = false;
        roll = 0;
        animator.SetFloat("Roll", roll);
        transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
    }

    public void CatchBall()
    {
        // The ball is held by freezing its X and Y position and all rotation, leaving Z free.
        // Clearing ballCollider lets the next throw count a hit again.
        ballObject.GetComponent<BallController>().ParentBall = emptyBall;
        ballObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        ballObject.GetComponent<BallController>().hasBeenThrown = false;
        ballObject.GetComponent<BallController>().ballCollider = false;

        catchButtonUp = true;
    }

    public void ThrowBall()
    {
        mobileJoystick.GetComponent<MobileControlRig>().enabled = true;

        StartCoroutine(PlayAudioThrowBall());

        // Position is unfrozen so the ball can fly, while rotation stays frozen.
        ballObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        ballObject.GetComponent<BallController>().ReleaseBall();
        throwButtonUp = false;

        // The special flag is used up by one throw, and the special bar is decremented.
        if (ballController.isThrowSpecial)
        {
            ballObject.GetComponent<BallController>().PlayBallParticle();

            ballController.isThrowSpecial = false;
            ballObject.GetComponent<SpecialBar>().decSpecial();
        }

    }

    /// <summary>
    /// The value goes to "ThrowSpecial" or "Throw" depending on the pending special. The force is
    /// set to 1500 or 1000 only when force is true.
    /// </summary>
    private void ThrowBallAnimator(float value, bool force = false)
    {
        if (ballController.isThrowSpecial)
        {
            if (force)
            {
                ballObject.GetComponent<BallController>().Force = 1500;
            }

            animator.SetFloat("ThrowSpecial", value);
        }
        else
        {
            if (force)
            {
                ballObject.GetComponent<BallController>().Force = 1000;
            }

            animator.SetFloat("Throw", value);
        }
    }

    public void StartCelebration()
    {
        animator.SetFloat("Celebration", 1);
    }

    public void FinishCelebration()
    {
        animator.SetFloat("Celebration", 0);
    }

    public void SpecialThrow()
    {
        // This only marks the next throw as special; ThrowBallAnimator and ThrowBall act on it.
        ballController.isThrowSpecial = true;
    }

    public void SuperSpeed()
    {
        StartCoroutine(SuperSpeedInterval());
    }

    public void SlowMo()
    {
        StartCoroutine(SlowMoInterval());
    }

    IEnumerator SuperSpeedInterval()
    {
        // The animation speed is raised to 1.6 for 3 seconds and then reset to 1.0.
        animator.SetFloat("Speed", 1.6f);
        if (SpeedParticle)
        {
            SpeedParticle.Play();
        }

        yield return new WaitForSeconds(3);

        animator.SetFloat("Speed", 1.0f);
        if (SpeedParticle)
        {
            SpeedParticle.Stop();
        }
    }

    IEnumerator SlowMoInterval()
    {
        // "Speed" is set to 3.3 while BulletTime slow motion runs. Both are undone after 3
        // seconds.
        animator.SetFloat("Speed", 3.3f);
        GetComponent<BulletTime>().TalariaSloMo();

        if (SpeedParticle)
        {
            SpeedParticle.Play();
        }

        yield return new WaitForSeconds(3);

        animator.SetFloat("Speed", 1.0f);
        if (SpeedParticle)
        {
            SpeedParticle.Stop();
        }

        GetComponent<BulletTime>().SloMoOFF();
    }

    private void OnTriggerEnter(Collider other)
    {
        // A hit counts only while the ball is in flight, not held, hitCollider is set, and this
        // throw has not already scored. Setting ballCollider true below limits each throw to one
        // hit.
        if (ballObject.GetComponent<BallController>().hitCollider && ballObject.GetComponent<BallController>().ParentBall != emptyBall && ballObject.GetComponent<BallController>().hasBeenThrown && !ballObject.GetComponent<BallController>().ballCollider && other.tag == "Ball")
        {
            ballObject.GetComponent<BallController>().ballCollider = true;

            // Special
            ballObject.GetComponent<SpecialBar>().decSpecial();

            // Score
            ballObject.GetComponent<ScoreController>().AddScoreOpponent(ballObject.GetComponent<ScoreController>().score);

            StartCoroutine(PlayAudioHit());
            StartCoroutine(ShowCanvas());

            ballObject.GetComponent<ScoreController>().UpdateScoreOpponentUI();

            // Bonus Score
            ballObject.GetComponent<BonusScoreController>().ClearBonusScore();
            ballObject.GetComponent<BonusScoreController>().UpdateBonusScoreUI();
        }
    }

    private IEnumerator LookAtWaiting()
    {
        // The player faces the ball once. After 1 second firstLookAt clears, so the catch loop can
        // aim again.
        transform.LookAt(ballObject.transform);

        yield return new WaitForSeconds(1);

        firstLookAt = false;
    }

    IEnumerator PlayAudioThrowBall()
    {
        // With the default 0.7 volume, the throw sound plays at 0.4.
        audioSource.PlayOneShot(audioThrowBall, audioClipVolume - 0.3f);
        yield return new WaitForSeconds(1);
    }

    IEnumerator PlayAudioInvasion()
    {
        Handheld.Vibrate();
        yield return new WaitForSeconds(0.3f);
        isInvasion = false;
    }

    IEnumerator PlayAudioHit()
    {
        // The hit clears isOpponent on the ball before playing the effects.
        ballObject.GetComponent<BallController>().isOpponent = false;
        HitParticle.Play();

        Handheld.Vibrate();

        StartCoroutine(cameraShake.Shake(.2f, .2f));

        audioSource.PlayOneShot(audioCollider, audioClipVolume);

        yield return new WaitForSeconds(1);
        HitParticle.Stop();
    }

    IEnumerator ShowCanvas()
    {
        canvasHit.enabled = true;
        // The hit canvas stays visible for canvasSeconds, 2 by default.
        yield return new WaitForSeconds(canvasSeconds);
        canvasHit.enabled = false;
    }

    public void ToggleCameraOn()
    {
        mainCamera.SetActive(true);
    }
    public void ToggleCameraOff()
    {
        mainCamera.SetActive(false);
    }

    public void PlayerSpecialParticleON()
    {
        chargingAudio.Play();
        specialParticle.Play();
    }
    public void PlayerSpecialParticleOFF()
    {
        specialParticle.Stop();
    }
}
