/*
 * While the ball's isThrowSpecial flag is set, finds colliders on checkLayers within checkRadius
 * of this object. It writes the position of the first one after sorting into the ball's
 * Specialtarget.
 */
using UnityEngine;

public class SpecialSensor : MonoBehaviour {

    public float checkRadius;
    public LayerMask checkLayers;
    public bool isPlayer = false;
    public Collider target;
    public GameObject ballObj;

    void Update()
    {

        isPlayer = ballObj.GetComponent<BallController>().isThrowSpecial;

        if (isPlayer == true)
        {

            Collider[] results = Physics.OverlapSphere(transform.position, checkRadius, checkLayers);

            if (results.Length > 0)
            {
                // Ordered by a DistanceComparer built on this transform, and the first element
                // becomes the target.
                System.Array.Sort(results, new DistanceComparer(transform));

                target = results[0];

                // GetComponentInParent checks the collider's own object first, and every object
                // has a Transform, so this is the collider object's own position.
                ballObj.GetComponent<BallController>().Specialtarget = target.GetComponentInParent<Transform>().position;
            }

        }
    }

    void OnDrawGizmos()
    {
        // The editor draws the radius only while the flag is set.
        if (isPlayer == true)
        {
            Gizmos.DrawWireSphere(transform.position, checkRadius);
        }
    }

}
