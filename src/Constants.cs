using UnityEngine;

/// <summary>
/// Static values shared across scenes. NoOfLaps starts at 3, and the other values start at zero.
/// The music and sound flags are on unless set to 0; the cash is the "TotalCash" key.
/// </summary>
public static class Constants 
{
	public static int NoOfOpponents;
	public static int NoOfLaps = 3;
	public static Vector3 positionCar;
	public static int position;

	public static bool isMusicOn()
	{
		return PlayerPrefs.GetInt("MusicOn", 1) != 0;
	}

	public static bool isSoundOn()
	{
		return PlayerPrefs.GetInt("SoundOn", 1) != 0;
	}

	public static int GetTotalCash()
	{
		return PlayerPrefs.GetInt("TotalCash", 0);
	}
}
