/*
 * Drives the seven-day bonus popup. On Awake it labels each day button with its reward, disables
 * all of them and marks the days already collected. ActiveRewardImage then enables only the button
 * for the current day. Each day handler passes its reward to CheckDailyBonuns.RewardCollected,
 * marks and disables its button, and plays a coin effect and sound; days two to seven first show a
 * skippable video. RewardImages and RewardAmount are indexed by day from 0 and must each hold at
 * least seven entries.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Exceed;

public class DailyBonusUiController : MonoBehaviour 
{
	CheckDailyBonuns refCheckDailyBonus;
	public List<Button> RewardImages;
	public List<int> RewardAmount;
	public GameObject CoinsEffect;
	public AudioClip CoinSound;

	void Start () 
	{	
	}
  	
	void Awake()
    {
		refCheckDailyBonus = FindObjectOfType<CheckDailyBonuns>();
		if(refCheckDailyBonus!=null)
		{
			int currentGiftStatus = refCheckDailyBonus.CurrentGiftStatus();
			for(int i=0;i<7;i++)
			{
				RewardImages[i].interactable = false;
				// Child 1 of each button holds the amount label; an amount of 50 reads X50.
				RewardImages[i].gameObject.transform.GetChild(1).transform.GetComponent<Text>().text = "X"+RewardAmount[i];
			}
			// Child 0 is the collected marker; a status of 3 shows the markers for days 1 to 3.
			if(currentGiftStatus!=0)
			{
				for(int i=0;i<currentGiftStatus;i++)
				{
					RewardImages[i].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
				}
		    }
		}
    }

	void Update () 
	{	
	}

    public void ClosePress()
    {
		this.gameObject.SetActive(false);
    }

	public void RewardCollected_Day1()
	{
		refCheckDailyBonus.RewardCollected(RewardAmount[0]);
		RewardImages[0].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
		RewardImages[0].interactable = false;
		ShowCoins_Effect_And_Sound(0);
	}

	public void RewardCollected_Day2()
	{
		// Unlike day 1, every later day shows the skippable video before the reward is granted.
		IntegrationManager.Instance.ShowUnity_SkipableVideo();
		refCheckDailyBonus.RewardCollected(RewardAmount[1]);
		RewardImages[1].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
		RewardImages[1].interactable = false;
		ShowCoins_Effect_And_Sound(1);
	}

	public void RewardCollected_Day3()
	{
		IntegrationManager.Instance.ShowUnity_SkipableVideo();
		refCheckDailyBonus.RewardCollected(RewardAmount[2]);
		RewardImages[2].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
		RewardImages[2].interactable = false;
		ShowCoins_Effect_And_Sound(2);
	}

	public void RewardCollected_Day4()
	{
		IntegrationManager.Instance.ShowUnity_SkipableVideo();
		refCheckDailyBonus.RewardCollected(RewardAmount[3]);
		RewardImages[3].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
		RewardImages[3].interactable = false;
		ShowCoins_Effect_And_Sound(3);
	}

	public void RewardCollected_Day5()
	{
		IntegrationManager.Instance.ShowUnity_SkipableVideo();
		refCheckDailyBonus.RewardCollected(RewardAmount[4]);
		RewardImages[4].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
		RewardImages[4].interactable = false;
		ShowCoins_Effect_And_Sound(4);
	}

	public void RewardCollected_Day6()
	{
		IntegrationManager.Instance.ShowUnity_SkipableVideo();
		refCheckDailyBonus.RewardCollected(RewardAmount[5]);
		RewardImages[5].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
		RewardImages[5].interactable = false;
		ShowCoins_Effect_And_Sound(5);
	}

	public void RewardCollected_Day7()
	{
		IntegrationManager.Instance.ShowUnity_SkipableVideo();
		refCheckDailyBonus.RewardCollected(RewardAmount[6]);
		RewardImages[6].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
		RewardImages[6].interactable = false;
		ShowCoins_Effect_And_Sound(6);
	}		

	public void ShowCoins_Effect_And_Sound(int id)
	{
		GameObject _clone = Instantiate(CoinsEffect, transform.position, Quaternion.identity) as GameObject;
		// Parenting to the button keeps the effect on that day's button, and the clone is removed
		// after two seconds.
		_clone.transform.parent = RewardImages[id].transform;
		_clone.transform.position = RewardImages[id].transform.position;
		_clone.transform.eulerAngles = new Vector3(0,-180,0);
		FindObjectOfType<SoundController>().audioOthers.PlayOneShot(CoinSound);
		Destroy(_clone,2f);
	}

	public void ActiveRewardImage()
	{
		int currentGiftStatus = refCheckDailyBonus.CurrentGiftStatus();
		// RewardCollected wraps the status after the seventh collection, so it stays between 0 and
		// 6 and indexes one of the seven buttons.
		RewardImages[currentGiftStatus].interactable = true;
	}
}
