/*
 * Holds the player's and opponent's scores as plain integers. It lets other scripts set, add,
 * subtract and compare them, and writes them to UI Text objects found by tag. Start zeroes both
 * scores and refreshes the display, and the UI only changes when an Update…UI method is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreController : MonoBehaviour
{
    private int scorePlayer;
    private int scoreOpponent;

    /// <summary>
    /// The points added to the opponent for each hit on the player, used by PlayerController.
    /// </summary>
    public int score = 1;

    void Start()
    {
        ResetScorePlayer();
        ResetScoreOpponent();

        UpdateScorePlayerUI();
        UpdateScoreOpponentUI();
    }

    ////////// GETTERS E SETTERS ///////////////
    public int GetScorePlayer()
    {
        return scorePlayer;
    }
    public int GetScoreOpponent()
    {
        return scoreOpponent;
    }
    public void SetScorePlayer(int points)
    {
        scorePlayer = points;
    }
    public void SetScoreOpponent(int points)
    {
        scoreOpponent = points;
    }

    ////////////// PONTUAR E ZERAR //////////////

    public void AddScorePlayer(int points)
    {
        scorePlayer += points;
    }
    public void AddScoreOpponent(int points)
    {
        scoreOpponent += points;
    }

    public void SubScorePlayer(int points)
    {
        scorePlayer -= points;
    }

    public void SubScoreOpponentDec(int points)
    {
        scoreOpponent -= points;
    }

    public void ResetScorePlayer()
    {
        scorePlayer = 0;
    }
    public void ResetScoreOpponent()
    {
        scoreOpponent = 0;
    }

    /////////// OBJETIVAS DE PONTUAÇÃO ///////////
    public bool PlayerWin()
    {
        return scorePlayer > scoreOpponent;
    }
    public int ScoreResult()
    {
        // Returns 0 for a tie, 1 when the player leads and 2 when the opponent leads. A score of 3
        // to 5 gives 2.
        return scorePlayer == scoreOpponent ? 0 : scorePlayer > scoreOpponent ? 1 : 2;
    }

    public string FinalScore()
    {
        // A player score of 3 and an opponent score of 5 give "3x5".
        return scorePlayer + "x" + scoreOpponent;
    }

    /////////////////// UI ///////////////////////

    public void UpdateScorePlayerUI()
    {
        // Tagged objects are searched on every call, and each must carry a Text component. The
        // "FinalScore" text shows only the player's score.
        GameObject.FindWithTag("ScorePlayer").GetComponent<Text>().text = " " + scorePlayer;
        GameObject.FindWithTag("FinalScore").GetComponent<Text>().text = " " + scorePlayer;
    }

    public void UpdateScoreOpponentUI()
    {
        GameObject.FindWithTag("ScoreOpponent").GetComponent<Text>().text = " " + scoreOpponent;
    }
}
