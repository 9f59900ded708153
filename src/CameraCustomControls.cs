using UnityEngine;

public class CameraCustomControls : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;

	public float yMinLimit = -20;
	public float yMaxLimit = 80;

	public float distanceMin = 3f;
	public float distanceMax = 15;

    public float speedOfPositin = 10;
	
	public float x = 0;
	public float y = 0;
	
	RaycastHit hit = new RaycastHit();
	
	
	// Use this for initialization
	void Start ()
	{
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		
		// Let the rigid body rotate freely
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = false;
	}
	
	
	void LateUpdate ()
	{
		
		if (target)
		{
			if (Input.GetMouseButton(0))
            {
                Cursor.visible = false;
                // The view turns only while the left mouse button is held, and the cursor is
                // hidden during that time.
                x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
			    y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
            }
            else
            {
               Cursor.visible = true;
            }

            // Only the pitch is clamped. The yaw value keeps growing with each full turn.
            y = ClampAngle(y, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			
			// The scroll wheel zooms 5 units per axis step, kept between distanceMin and
			// distanceMax.
			distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5, distanceMin, distanceMax);
			
			// If something blocks the view of the target, the camera pulls in to the hit distance.
			// Otherwise it backs out by 1 each frame, and the next frame's clamp caps it.
			if (Physics.Linecast(target.position, transform.position, out hit))
			{
				distance =  hit.distance;
				
				print ("This nis");

			}else
			    distance += 1f;


            Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
            Vector3 position = rotation * negDistance + target.position;

            transform.rotation = rotation;
            // The camera moves toward its goal at speedOfPositin units per second instead of
            // jumping there.
            transform.position = Vector3.MoveTowards(transform.position, position, Time.deltaTime * speedOfPositin);
		}
	}
	
	static float ClampAngle (float angle, float min, float max)
	{
		// This wraps only once, so the input is expected to lie within one turn beyond ±360
		// degrees.
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}
