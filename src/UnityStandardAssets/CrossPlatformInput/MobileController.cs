/*
 * Bridges on-screen mobile buttons to gameplay. Each public method is a UI callback that sets the
 * virtual button or axis called Name in CrossPlatformInputManager, and for catch, throw and roll
 * also calls the current player's PlayerController. Update re-finds the Player-tagged object every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class MobileController : MonoBehaviour
    {

        private GameObject playerObject;
        public GameObject ballController;
        public string Name;

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        public void Update()
        {
            // The player calls below need this to have found a Player-tagged object on an earlier
            // frame.
            if (GameObject.FindWithTag("Player"))
            {
                playerObject = GameObject.FindWithTag("Player");
            }
        }

        public void SetCatchState()
        {
            CrossPlatformInputManager.SetButtonDown(Name);
            playerObject.GetComponent<PlayerController>().SetCatchButtonClick();
        }

        public void SetThrowState()
        {
            CrossPlatformInputManager.SetButtonUp(Name);
            playerObject.GetComponent<PlayerController>().SetThrowButtonClick();
        }

        public void SetButtonState()
        {
            // One button serves both actions: catch while the ball is in flight, throw otherwise.
            if (ballController.GetComponent<BallController>().hasBeenThrown)
            {
                SetCatchState();
            }
            else
            {
                SetThrowState();
            }
        }

        public void SetRollState()
        {
            playerObject.GetComponent<PlayerController>().SetRollButtonClick();
        }

        public void ExitRollState()
        {
            playerObject.GetComponent<PlayerController>().ExitRollButtonClick();
        }

        /// <summary>
        /// These three methods set the named virtual axis to its positive, zero or negative value.
        /// </summary>
        public void SetAxisPositiveState()
        {
            CrossPlatformInputManager.SetAxisPositive(Name);
        }

        public void SetAxisNeutralState()
        {
            CrossPlatformInputManager.SetAxisZero(Name);
        }

        public void SetAxisNegativeState()
        {
            CrossPlatformInputManager.SetAxisNegative(Name);
        }

    }
}
