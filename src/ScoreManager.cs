using UnityEngine;

/// <summary>
/// The level's score, registered with the GameController.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    int totalScore;

    void Awake()
    {
        Singleton<GameController>.Instance.scoreManager = this;
    }

    public void AddScore(int points)
    {
        totalScore += points;
    }

    public int GetTotalScore()
    {
        return totalScore;
    }
}
