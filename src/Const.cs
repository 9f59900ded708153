using UnityEngine;

/// <summary>
/// Static values shared across scenes. NoOfLaps starts at 3, and the other values start at zero.
/// </summary>
public static class Const 
{
	public static int NoOfOpponents;
	public static int NoOfLaps = 3;
	public static Vector3 positionCar;
	public static int position;
}
