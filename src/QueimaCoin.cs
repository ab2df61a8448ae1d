/*
 * Spinning pickup that, when a Player-tagged collider touches it, plays its sound, adds one bonus
 * point on the object tagged Ball and refreshes the bonus display.
 */
using UnityEngine;

public class QueimaCoin : MonoBehaviour
{
    public AudioSource SomDamoeda;
    private GameObject ballObject;

    public float velocidade = 200f;

    void Start()
    {
        ballObject = GameObject.FindWithTag("Ball");
    }

    void Update()
    {
        // Spins velocidade degrees per second about the y axis.
        this.GetComponent<Rigidbody>().transform.Rotate(0, velocidade * Time.deltaTime, 0);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            SomDamoeda.Play();
            // Disabling the collider first prevents repeat triggers during the 0.3 seconds before
            // the object is destroyed.
            GetComponent<Collider>().enabled = false;
            Destroy(gameObject, 0.3f);
            ballObject.GetComponent<BonusScoreController>().AddBonusScore(1);
            ballObject.GetComponent<BonusScoreController>().UpdateBonusScoreUI();
                       
        }
    }
}
