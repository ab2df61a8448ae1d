/*
 * Decides which child of this object is the user-controlled teammate. Start switches the children
 * on and off using a per-team mask chosen from PlayerPrefs, tags the first active child "Player"
 * and keeps the active children in partnersList. Each frame, the first time the ball lies on the
 * near side and low, every teammate is switched to AI mode (PartnerController, partner animator,
 * "Partner" tag). The teammate nearest the ball is then switched back to PlayerController with
 * takeBall set, and the camera follows it. When the ball rises above 0.15 again the latch clears,
 * so the next landing picks a new teammate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PartnersGroupController : MonoBehaviour
{
    public string catchButton = "Fire2";

    public RuntimeAnimatorController playerAnimatorController;
    public RuntimeAnimatorController partnerAnimatorController;

    public GameObject ballObject;

    public GameObject playerCamera;

    public Canvas nameFrame;

    public Text playerTeam;

    private List<GameObject> partnersList;

    private GameObject partnerSorted;

    private Transform partnerTarget;

    private float distanceSorted;

    private float floorPositionZ;

    private float ballPositionY;

    private float ballPositionZ;

    /// <summary>
    /// This latch makes the selection run only once each time the ball comes down on the near side.
    /// </summary>
    private bool firstTakeBall;

    /// <summary>
    /// There is one flag per child index. Start indexes it for every child, and only team values 1
    /// to 4 assign it.
    /// </summary>
    private bool[] playersActive;

    void Start()
    {
        floorPositionZ = ballObject.GetComponent<BallController>().Floor.GetComponent<Transform>().position.z;

        partnersList = new List<GameObject>();

        firstTakeBall = false;

        TeamPlayerPrefs();

        // Children are scanned in hierarchy order, so the lowest-indexed active child starts as
        // "Player".
        bool firstActive = true;

        for (int i = 0; i < transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).gameObject.SetActive(playersActive[i]);
            if (gameObject.transform.GetChild(i).gameObject.activeSelf == true)
            {
                if (firstActive)
                {
                    firstActive = false;
                    gameObject.transform.GetChild(i).gameObject.tag = "Player";
                }
                partnersList.Add(gameObject.transform.GetChild(i).gameObject);
            }

        }
    }

    void Update()
    {
        ballPositionZ = ballObject.transform.position.z;
        ballPositionY = ballObject.transform.position.y;

        // The thresholds match PlayerController.SetCatchButtonClick: the ball is at or before the
        // floor's Z and lower than 0.15.
        if (!firstTakeBall && ballPositionZ <= floorPositionZ && ballPositionY < 0.15)
        {
            // A value of 0 means "no candidate yet", so the first partner is always accepted. With
            // distances 3.2, 1.8 and 2.5, the result is the 1.8 partner.
            distanceSorted = 0;
            firstTakeBall = true;

            foreach (GameObject partner in partnersList)
            {
                partner.GetComponent<PlayerController>().realtimeDistanceBall = Vector3.Distance(partner.transform.position, ballObject.GetComponent<Transform>().position);
                // Every teammate is demoted first and only the winner is restored afterwards, so
                // exactly one ends up with PlayerController enabled. This needs at least one
                // active child, otherwise partnerSorted stays unset.
                partner.GetComponent<PlayerController>().enabled = false;
                partner.GetComponent<PartnerController>().enabled = true;
                partner.GetComponent<PlayerController>().takeBall = false;
                partner.tag = "Partner";

                partner.GetComponent<Animator>().runtimeAnimatorController = partnerAnimatorController;

                if (partner.GetComponent<PlayerController>().realtimeDistanceBall < distanceSorted || distanceSorted == 0)
                {
                    distanceSorted = partner.GetComponent<PlayerController>().realtimeDistanceBall;
                    partnerSorted = partner;
                }
            }

            partnerSorted.tag = "Player";

            partnerSorted.GetComponent<Animator>().runtimeAnimatorController = playerAnimatorController;

            partnerSorted.GetComponent<PartnerController>().enabled = false;
            partnerSorted.GetComponent<PlayerController>().enabled = true;
            partnerSorted.GetComponent<PlayerController>().takeBall = true;
            partnerSorted.GetComponent<SpecialSensor>().isPlayer = true;
            // The camera follows a child transform named "Target", not the teammate's root.
            partnerTarget = partnerSorted.transform.Find("Target");

            playerCamera.GetComponent<SmoothDumpCamera>().SetTarget(partnerTarget);
        }
        else if (partnerSorted && ballPositionY > 0.15)
        {
            // Once the ball is in the air, the holder drops takeBall and the latch reopens for the
            // next landing.
            partnerSorted.GetComponent<PlayerController>().takeBall = false;
            firstTakeBall = false;
        }
    }

    private void TeamPlayerPrefs()
    {
        // When the key is absent, team 1 is used.
        switch (PlayerPrefs.GetInt("TeamPlayerPrefs", 1))
        {
            case 1:
                playerTeam.text = "TRETA";
                playersActive = new bool[8] { true, false, true, false, true, false, true, false };
                break;
            case 2:
                playerTeam.text = "The QUEENS";
                playersActive = new bool[8] { false, true, false, true, false, true, false, true };
                break;
            case 3:
                playerTeam.text = "SHARKS";
                playersActive = new bool[8] { true, true, false, true, true, false, false, false };
                break;
            case 4:
                playerTeam.text = "ZONA LESTE";
                playersActive = new bool[8] { false, false, true, false, false, true, true, true };
                break;
        }
    }

}
