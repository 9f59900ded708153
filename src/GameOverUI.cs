/*
 * On start, the game-over screen stops its own audio when music is off, stops the background
 * music, and logs the screen and the selected mission. showLoadingScreen shows the loading panel
 * and returns home after one second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverUI : BaseUI {

	public GameObject ref_loading;
	void Start () {

        if (!Constants.isMusicOn())
        {
            GetComponent<AudioSource>().Stop();
        }
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.StopMusic();
        }

		IntegrationManager.Instance.LogEventWithValue("GameOver SelectedMission = ","Click","True",Singleton<GameController>.Instance.SelectedMission);
		IntegrationManager.Instance.LogScreen("GameOverUI Screen");
	}

	// Update is called once per frame
	void Update () {
	}
	
	public void showLoadingScreen()
	{
		// Invoke waits in scaled time, so unpausing first lets the one-second delay run out.
		Time.timeScale = 1;
		ref_loading.SetActive(true);
		Invoke("goToHome",1f);
	}

	void goToHome()
	{
		Home();
	}
}
