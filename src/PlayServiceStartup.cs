/*
 * Loads the main menu scene in the background and shows its load progress on a UI fill bar.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayServiceStartup : MonoBehaviour
{
    public Image Bar;
    AsyncOperation LevelOp;
    void Start()
    {
        LevelOp = SceneManager.LoadSceneAsync("MainMenuScene");
    }

    void Update()
    {
        // Unity runs Start before the first Update, so LevelOp is already set here.
        Bar.fillAmount = LevelOp.progress;
    }
}
