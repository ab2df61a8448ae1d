/*
 * Accumulates bonus points added by pickups, lets the end-of-match code read and reset the total,
 * and writes it into the UI text tagged BonusScore.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusScoreController : MonoBehaviour
{
    public int score = 1;
    private int bonusScore;

    public void AddBonusScore(int points)
    {        
        bonusScore += points;
    }

    public int GetBonusScore() {
        return bonusScore;
    }

    public void ClearBonusScore()
    {
        bonusScore = 0;
    }

    public void UpdateBonusScoreUI()
    {
        GameObject.FindWithTag("BonusScore").GetComponent<Text>().text = bonusScore.ToString();
    }
}
