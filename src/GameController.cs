using UnityEngine;

/// <summary>
/// Game state kept across scenes. Mission and level are 1-based. The gameplay scene's
/// ScoreManager and InGameController register themselves here from their Awake.
/// </summary>
public class GameController : Singleton<GameController>
{
    public int SelectedMission = 1;
    public int SelectedLevel = 1;
    public int SelectedVehicle;

    public SoundController soundController;
    public ScoreManager scoreManager;
    public InGameController ref_InGameController;

    protected override void Awake()
    {
        base.Awake();
        soundController = GetComponent<SoundController>();
    }

    /// <summary>
    /// Keeps the level after the selected one unlocked for the selected mission.
    /// </summary>
    public void SetUnlockLevels()
    {
        string key = "UnlockedLevel_" + SelectedMission;
        if (PlayerPrefs.GetInt(key, 1) < SelectedLevel + 1)
        {
            PlayerPrefs.SetInt(key, SelectedLevel + 1);
        }
    }

    public void MissionUnLock()
    {
        if (PlayerPrefs.GetInt("UnlockedMission", 1) < SelectedMission + 1)
        {
            PlayerPrefs.SetInt("UnlockedMission", SelectedMission + 1);
        }
    }
}
