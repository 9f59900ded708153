/*
 * Runs a slow-motion cutaway. _startAction swaps the main camera (found by tag) for ActionCamera
 * at the same spot. FixedUpdate then eases the time scale down, moves the camera toward one of
 * points while it faces target, and brings back normal time after a span of real time. resetCamera
 * switches back to the stored main camera.
 */
using UnityEngine;

public class ActionCameraOnEnd : MonoBehaviour
{
    public bool StartAction=false;
	public Transform[] points;
    public Transform target;
	public GameObject ActionCamera;
	public float speedOfCameraMove=10;
	public float desiredActionTime= 2;
	public float desiredTimeScale = 0.2f;
    public int index;
    private GameObject cameraObj;
    public bool RandomizeAction;
    public float gameTimeActual,actionStartTime,differenceOfTime;

    public bool isReached, isGameOver;

	// Use this for initialization
	void Start ()
	{
       
        if (RandomizeAction)
        {
            // Integer Random.Range leaves out the maximum, so index is always between 0 and
            // points.Length - 1.
            index = Random.Range(0, points.Length);
        }

        Time.timeScale = 1;
    }

	

	public void _startAction(string _typeOfAction)
    {
    transform.parent = null;
    StartAction = true;

    if (_typeOfAction.Equals("GameOver"))
         {
          isGameOver = true;
         }else if (_typeOfAction.Equals("GameUp"))
         {
           isGameOver = false;
         }
        
         
		cameraObj =GameObject.FindGameObjectWithTag ("MainCamera");

		Vector3 updatedPos = new Vector3(cameraObj.transform.position.x , cameraObj.transform.position.y, cameraObj.transform.position.z );



		ActionCamera.transform.position = updatedPos;
		ActionCamera.SetActive (true);

        speedOfCameraMove = 0.5f;

        // Real time is used because the scaled game clock slows down during the action.
        actionStartTime = Time.realtimeSinceStartup;

        cameraObj.SetActive (false);

    }

	public void resetCamera()
	{
		
		

        StartAction		= false;
		Time.timeScale	= 1;

		ActionCamera.SetActive (false);
		
		// cameraObj is set only in _startAction, so that call must come first.
		cameraObj.SetActive (true);
	
	}

	
	// Update is called once per frame
	void FixedUpdate ()
    {
	if (StartAction)
        {
          

            gameTimeActual = Time.realtimeSinceStartup;
           differenceOfTime = gameTimeActual - actionStartTime;
            if (target)
            {
                ActionCamera.transform.LookAt(target);
            }

            if (Time.timeScale > desiredTimeScale)
			{
                
                
                // In FixedUpdate, deltaTime is the fixed step, so at scale 1 with a 0.02 step each
                // call lowers the scale by 0.01, and Mathf.Max stops it at desiredTimeScale.
                Time.timeScale = Mathf.Max(desiredTimeScale, Time.timeScale - Time.deltaTime / 2f);
            }


            if (ActionCamera.transform.position.x != points[index].position.x)
               {
                   
                     ActionCamera.transform.position 
                          = Vector3.MoveTowards(ActionCamera.transform.position,
                          points[index].position, 
                          speedOfCameraMove * Time.timeScale);
            }





            // With desiredActionTime 2, the action ends 4 real seconds after it starts.
            if (differenceOfTime >= desiredActionTime+2)
			{

				StartAction= false;
				Time.timeScale = 1;
                
            }
            
			// Scaling the physics step keeps physics running every 0.02 real seconds while time is
			// slowed. After the end branch above, this puts it back to 0.02.
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
		}
	
	}
}
