using UnityEngine;

/// <summary>
/// Gameplay scene: starts the mission and shows the game over panel when the level fails.
/// </summary>
public class InGameController : MonoBehaviour
{
    public MissionHandler missionHandler;
    public GameObject gameOverPanel;

    void Awake()
    {
        Singleton<GameController>.Instance.ref_InGameController = this;
    }

    void Start()
    {
        missionHandler.StartMission();
    }

    public void LevelFailed()
    {
        gameOverPanel.SetActive(true);
    }
}
