/*
 * Handles the level-complete screen. Start first unlocks the next level or mission and silences
 * audio, then awards the run: the score is added to player_score, and a quarter of it is added to
 * TotalCash as cash. NextLevel advances SelectedLevel and reloads the scene up to level 10, after
 * which it unlocks the mission, and then shows an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteUI: BaseUI {

	public GameObject ref_loading;
	private UIManager uiManager;
	
	int totalScore;
	int totalCash;

	public Text totalCashText;
	public Text totalScoreText;

	// Use this for initialization
	void Start () 
	{
		SetUnlockMissionAndLevel();
        if (!Constants.isMusicOn())
        {
            GetComponent<AudioSource>().Stop();
        }
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.StopMusic();
        }
        uiManager = UIManager.FindObjectOfType<UIManager>();

		CalculateScore();
	}

    public void showLoadingScreen()
	{
	   Time.timeScale = 1;
	   ref_loading.SetActive(true);
	   Invoke("goToHome",1f);
	}

	void goToHome()
	{
	   Home();
	}

	void SetPlayerScore(int newScore)
	{
		totalScore = PlayerPrefs.GetInt("player_score");
		PlayerPrefs.SetInt("player_score",totalScore+newScore);
	}

	void CalculateScore()
	{
		totalScore = Singleton<GameController>.Instance.scoreManager.GetTotalScore();
		// Integer division rounds down: a score of 1030 gives 257 cash.
		totalCash = (totalScore * 25) / 100;

		totalScoreText.text = totalScore.ToString();
		totalCashText.text = (totalCash).ToString();

		SetPlayerScore(totalScore);

		int playerTotalCash = PlayerPrefs.GetInt("TotalCash");
		PlayerPrefs.SetInt("TotalCash",playerTotalCash + totalCash);
	}

	public void NextLevel()
	{
        if (Constants.isSoundOn() && Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
	    // Levels up to 9 advance; level 10 and above unlock the mission instead, using the same
	    // threshold as SetUnlockMissionAndLevel.
	    if (Singleton<GameController>.Instance.SelectedLevel < 10)
	    {
	        Singleton<GameController>.Instance.SelectedLevel++;
			// Time scale carries across scene loads, so it is reset before the reload.
			Time.timeScale = 1;
	        Application.LoadLevel(Application.loadedLevel);
	    }
	    else
	    {
	        Time.timeScale = 1;
	        Singleton<GameController>.Instance.MissionUnLock();
	    }

		if(IntegrationManager.Instance!=null)
			{
				IntegrationManager.Instance.ShowAdmobInterstetials();
			}
	}


    void SetUnlockMissionAndLevel()
    {
        if (Singleton<GameController>.Instance.SelectedLevel < 10)
        {
            Singleton<GameController>.Instance.SetUnlockLevels();
        }
        else
        {
            Singleton<GameController>.Instance.MissionUnLock();
        }
    }
}
