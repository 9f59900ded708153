/*
 * Exposes one call that resets this object's local rotation to zero.
 */
using UnityEngine;
using InControl;

public class Heli : MonoBehaviour 
{

	void Start () 
	{
	
	}


	void Update () 
	{

	}
    
    public void SetRotaion()
    {
        gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

}
