using UnityEngine;

/// <summary>
/// Only holds orbit settings. Start and Update are empty, so these fields have no effect here.
/// </summary>
public class CamRotation : MonoBehaviour 
{
	GameObject cube;
	public Transform center =null;
	public Vector3 axis = Vector3.up;
	public Vector3 desiredPosition = Vector3.zero;
	public float radius = 2.0f;
	public float radiusSpeed = 0.5f;
	public float rotationSpeed = 80.0f;

	void Start ()
	{
	}

	void Update () 
	{

	}
}
