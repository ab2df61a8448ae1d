/*
 * Holds a ball on its ParentBall until ReleaseBall launches it from the shooter's position and
 * facing. While the ball is held, Update pins it to the parent's position with zero rotation.
 * ReleaseBall then turns gravity on, detaches the ball and adds a forward force. A player's
 * special throw instead flies without gravity, and for half a second, timed by TrackingTimer,
 * Update also moves it straight toward Specialtarget at throwSpeed. PlayBallParticle and
 * StopBallParticle drive the sound and particles on the same object.
 */
using System.Collections;
using UnityEngine;

public class BallController : MonoBehaviour
{
    public GameObject ParentBall;
    public Rigidbody RigidBodyBall;
    public GameObject Floor;
    public float Force;
    public bool hasBeenThrown;
    public bool ballCollider;
    public bool hitCollider;
    public bool isOpponent;
    public GameObject Shooter;
    public AudioClip audioSpecial;

    public float damage = 10f;
    public float range = 100f;

    //Variables Loaded for Cat Ball
    public int minThrowBallInterval = 8; //Lançar a bola somente entre 8 a 15 segundos
    public int maxThrowBallInterval = 15;
    public bool isThrowSpecial;
    public Vector3 Specialtarget;
    public float throwSpeed;
    public bool isTracking;

    /// <summary>
    /// A ball attached to a ParentBall waits without gravity until ReleaseBall; a loose ball counts
    /// as already thrown.
    /// </summary>
    void Start()
    {   
        if(ParentBall)
        {   
            hasBeenThrown = false;
            RigidBodyBall.useGravity = false;
        }
        else
        {   
            hasBeenThrown = true;
        }
    }

    void Update()
    {
        // Pinning stops once ReleaseBall has set hasBeenThrown and cleared ParentBall.
        if(!hasBeenThrown && ParentBall)
        {   
            transform.position = ParentBall.transform.position;
            transform.rotation = Quaternion.Euler(0f,0f,0f);
        }  

        if (isTracking)
        {
            // MoveTowards never passes the target, so the step only caps this frame's move. For
            // example, a throwSpeed of 20 at 0.05 s per frame moves the ball at most 1 unit.
            float step = throwSpeed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, Specialtarget, step);
        }
    }

    public void ReleaseBall()
    {
        RigidBodyBall.useGravity = true;
        if(ParentBall)
        {    
            transform.parent = null;
            // Position and rotation come from the shooter stored on the parent's
            // EmptyBallController, so transform.forward below is the shooter's facing.
            transform.position = ParentBall.GetComponent<EmptyBallController>().shooter.transform.position;
            transform.rotation = ParentBall.GetComponent<EmptyBallController>().shooter.transform.rotation;
            // Opponent throws always use a force of 1200, while the player keeps the Force set on
            // the component.
            Force = isOpponent ? 1200f : Force;
            if (!isOpponent && isThrowSpecial)
            {
                RigidBodyBall.useGravity = false;
                RigidBodyBall.AddForce(transform.forward * Force);
                isTracking = true;
                StartCoroutine(TrackingTimer());
            }
            else
            {
                RigidBodyBall.AddForce(transform.forward * Force);
            }
            // Once ParentBall is cleared, a later ReleaseBall skips this block and only sets
            // gravity and hasBeenThrown.
            ParentBall = null;
        }
        hasBeenThrown = true;
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so under slow motion the half second of tracking lasts
    /// longer in real time.
    /// </summary>
    IEnumerator TrackingTimer()
    {
        yield return new WaitForSeconds(0.5f);
        isTracking = false;
    }

    public void PlayBallParticle()
    {
        GetComponent<AudioSource>().PlayOneShot(audioSpecial);
        GetComponent<ParticleSystem>().Play();
    }
    public void StopBallParticle()
    {
        GetComponent<ParticleSystem>().Stop();
    }
}
