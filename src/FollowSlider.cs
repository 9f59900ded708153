/*
 * Turns this object every frame to face target.
 */
using UnityEngine;

public class FollowSlider : MonoBehaviour 
{
	public Transform target;

 
	void Update () 
	{
		transform.LookAt(target);
	}
}
