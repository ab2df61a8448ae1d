/*
 * While any object tagged "OpponentSorted" exists, points this object at the targetPoint of the
 * object tagged "Player".
 */
using UnityEngine;

public class ShooterLookAt : MonoBehaviour {

    public Transform target;

    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindWithTag("OpponentSorted") != null)
        {
            LookTowards();
        }
    }
    
	 public void LookTowards()
    {
        // Looked up again each frame, so the target follows whichever object currently carries the
        // tag.
        target = GameObject.FindWithTag("Player").GetComponent<PlayerController>().targetPoint.transform;
		transform.LookAt(target);
    }

}
