/*
 * Logs a pause event when shown; Resume restores normal time and hides the screen.
 */
using UnityEngine;

public class PauseUI :BaseUI {

	// Use this for initialization
	void Start () 
	{
		if(IntegrationManager.Instance!=null)
		{
			IntegrationManager.Instance.LogEvent("PauseScreen ","Click","True");
		}
	}

	public void Resume()
	{
		Time.timeScale = 1f;
		this.gameObject.SetActive(false);
	}
}
