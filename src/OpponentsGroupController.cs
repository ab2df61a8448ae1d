/*
 * Picks which opponents play and which one fetches the ball. Start enables the children listed for
 * the saved team and collects the active ones. On the first frame the ball rests low on the
 * opponents' side, Update marks the nearest active opponent with takeBall and the OpponentSorted
 * tag. It clears takeBall once the ball rises above 0.15, so the next landing triggers a new
 * choice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpponentsGroupController : MonoBehaviour
{
    public Text oppName;
    List<GameObject> opponentsList;
    public GameObject ballObject;
    GameObject opponentSorted;
    float distanceSorted;
    float floorPositionZ;
    float ballPositionY;
    float ballPositionZ;

    bool firstTakeBall;
    private bool[] opponentsActive;

    void Start()
    {
        //Position Contraint
        floorPositionZ = ballObject.GetComponent<BallController>().Floor.GetComponent<Transform>().position.z;

        //Create List
        opponentsList = new List<GameObject>();

        //First Take Ball
        firstTakeBall = false;

        //Shows Gameobjects
        TeamOpponentPrefs();

        for (int i = 0; i < transform.childCount; i++)
        {
            // Child i follows opponentsActive[i], so the team array needs an entry for every
            // child.
            gameObject.transform.GetChild(i).gameObject.SetActive(opponentsActive[i]);

            if (gameObject.transform.GetChild(i).gameObject.activeSelf)
            {
                opponentsList.Add(gameObject.transform.GetChild(i).gameObject);
            }
        }



    }

    // Update is called once per frame
    void Update()
    {
        ballPositionZ = ballObject.transform.position.z;
        ballPositionY = ballObject.transform.position.y;

        if (!firstTakeBall && ballPositionZ > floorPositionZ && ballPositionY < 0.15)
        {
            // Zero stands for "no candidate yet": distances 3.2, 1.5 and 4.0 keep 3.2, then 1.5,
            // so the second opponent is chosen.
            distanceSorted = 0;
            firstTakeBall = true;

            //Sort by position
            foreach (var item in opponentsList)
            {
                // Every active opponent gets the plain tag back before the nearest one is
                // re-tagged.
                item.tag = "Opponent";
                item.GetComponent<OpponentBackController>().realtimeDistanceBall = Vector3.Distance(item.transform.position, ballObject.GetComponent<Transform>().position);

                if (item.GetComponent<OpponentBackController>().realtimeDistanceBall < distanceSorted || distanceSorted == 0)
                {
                    distanceSorted = item.GetComponent<OpponentBackController>().realtimeDistanceBall;
                    opponentSorted = item;
                }
            }

            opponentSorted.GetComponent<OpponentBackController>().takeBall = true;
            opponentSorted.tag = "OpponentSorted";

        }
        else if (opponentSorted && ballPositionY > 0.15) //vai ser pego na batida
        {
            opponentSorted.GetComponent<OpponentBackController>().takeBall = false;
            firstTakeBall = false;
        }
    }

    void TeamOpponentPrefs()
    {
        // Defaults to team 1 when nothing is saved; only values 1 to 4 assign opponentsActive,
        // which Start's loop reads. Each team enables four of the eight slots.
        switch (PlayerPrefs.GetInt("TeamPlayerPrefs", 1))
        {
            case 1:
                //The Queens
                oppName.text = "The QUEENS";
                opponentsActive = new bool[] { false, true, false, true, false, true, false, true };
                break;
            case 2:
                //Treta
                oppName.text = "TRETA";
                opponentsActive = new bool[] { true, false, true, false, true, false, true, false };
                break;
            case 3:
                //Zona Leste
                oppName.text = "ZONA LESTE";
                opponentsActive = new bool[] { false, false, true, false, false, true, true, true };
                break;
            case 4:
                //Sharks
                oppName.text = "SHARKS";
                opponentsActive = new bool[] { true, true, false, true, true, false, false, false };
                break;

        }
    }


}
