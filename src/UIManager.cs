using UnityEngine;

/// <summary>
/// Gameplay scene UI.
/// </summary>
public class UIManager : MonoBehaviour
{
    public GameObject levelCompletePanel;

    public void LevelComplete()
    {
        levelCompletePanel.SetActive(true);
    }
}
