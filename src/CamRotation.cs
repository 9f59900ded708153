/*
 * Each frame the object orbits center about axis at rotationSpeed degrees per second. It then
 * moves toward the point radius units from center along its current direction, by at most
 * radiusSpeed units per second, so its distance drifts onto radius.
 */
using UnityEngine;

/// <summary>
/// Orbits center about axis, closing in on the radius each frame.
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
		// center must be assigned before the first frame, since its position is read here without
		// a check.
		transform.RotateAround(center.position, axis, rotationSpeed * Time.deltaTime);
		desiredPosition = (transform.position - center.position).normalized * radius + center.position;
		transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
	}
}
