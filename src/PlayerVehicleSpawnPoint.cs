/*
 * Marks a place in the scene whose world or local position and rotation are used to spawn the
 * fighter after it leaves a vehicle.
 */
using UnityEngine;

public class PlayerVehicleSpawnPoint : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}


    public Vector3 getPosition()
    {
        return transform.position;
    }
    public Vector3 getLocalPosition()
    {
        return transform.localPosition;
    }
    public Quaternion getRotation()
    {
        return transform.rotation;
    }
    public Quaternion getLocalRotation()
    {
        return transform.localRotation;
    }
}
