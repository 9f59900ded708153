/*
 * Decides at start whether to show the daily bonus popup, and records collections in PlayerPrefs.
 * On first run (no HasLogin key), or when more than 24 hours have passed since the stored
 * LoginDayTime, it shows the popup and enables the current day's button after one second.
 * RewardCollected, called from the popup controller, advances a day counter that wraps after seven
 * collections, adds the reward to TotalCash and restarts the 24-hour clock.
 */
using UnityEngine;
using Exceed;
using UnityEngine.SceneManagement;
using System;

public class CheckDailyBonuns : MonoBehaviour {
	public GameObject DailyBonus;
	DailyBonusUiController refDailyBonusUIController;

	void Start()
	{
        DateTime now = DateTime.Now;

        if (!PlayerPrefs.HasKey("HasLogin")) 
		{
            PlayerPrefs.SetString("LoginDayTime",now.ToString());
            Invoke("ShowDailyBonusPopUp",1f);
			Invoke("ShowRewardButton",1f);
		}
		else
		{
			// The stored time is parsed back from the string written by ResetTime or by the
			// first-run branch.
			TimeSpan interval = now - Convert.ToDateTime(PlayerPrefs.GetString("LoginDayTime"));
			if(interval.TotalHours > 24 || interval.TotalDays >1)
			{
				print ("it is login after 24 hours");
				Invoke("ShowDailyBonusPopUp",1f);
				Invoke("ShowRewardButton",1f);
			}
		}
    }
    void Awake()
    {
        // Awake runs before Start, so the controller reference is in place before ShowRewardButton
        // is invoked.
        refDailyBonusUIController = DailyBonus.GetComponent<DailyBonusUiController>();
    }
	void Update () 
	{
	}

	public void ShowDailyBonusPopUp()
	{
		DailyBonus.SetActive(true);
	}

	public void ShowRewardButton()
	{
		if(refDailyBonusUIController!=null)
		{
			refDailyBonusUIController.ActiveRewardImage();
		}
	}

	public int CurrentGiftStatus()
	{
		int dayCounter = PlayerPrefs.GetInt("CurrentGiftCollected",0);
		return dayCounter;
	}

	public void RewardCollected(int reward)
	{
		PlayerPrefs.SetInt("HasLogin",0);
		int dayCounter = PlayerPrefs.GetInt("CurrentGiftCollected",0);
		PlayerPrefs.SetInt("CurrentGiftCollected",dayCounter+1);

		int playerTotalCash = PlayerPrefs.GetInt("TotalCash",0);
		playerTotalCash = playerTotalCash + reward;
		PlayerPrefs.SetInt("TotalCash",playerTotalCash);

        playerTotalCash = PlayerPrefs.GetInt("TotalCash", 0);
        // dayCounter still holds the value from before the increment, so collecting with a counter
        // of 6 stores 7 and then resets it to 0, giving seven days per cycle.
        if (dayCounter >= 6)
        {
            PlayerPrefs.SetInt("CurrentGiftCollected", 0);
        }

        FindObjectOfType<TopBarUI>().TotalCashUI();
        ResetTime();
	}

	public void ResetTime()
	{
		DateTime date1 = DateTime.Now;
        PlayerPrefs.SetString("LoginDayTime", date1.ToString());
	}
}
