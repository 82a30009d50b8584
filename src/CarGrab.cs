/*
 * Lets the on-foot character Max get into and out of cars tagged car. Update shows the sit button
 * while a car is within 3 units of Max and remembers that car. isNear and leaveCar, called from
 * the sit and leave buttons, swap the active controls, camera framing and car scripts, and parent
 * Max to the car while he drives. All three respect GameController's static pause and game-over
 * flags.
 */
using UnityEngine;

public class CarGrab : MonoBehaviour 
{
	public GameObject[] cars;
	private float dist;
	public GameObject Max;
	private GameObject car;
	public GameObject controls;
	public GameObject joustick;
	private bool startDrive;
	private bool sitting;
	public GameObject sitButton;
	public GameObject leaveButton;
	public GameObject punchButton;

	// Use this for initialization
	void Start () 
	{
		// The cars are gathered once, so a car tagged or spawned after Start is never offered.
		cars = GameObject.FindGameObjectsWithTag("car");
		startDrive = false;
		sitting = false;
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Max.activeSelf && !GameController.IsGamePaused && !GameController.IsGameOver)
		{
			// The first car within 3 units is taken and the loop stops with the button shown; each
			// farther car checked before it hides the button, so with none in range the button
			// ends hidden.
			foreach(GameObject x in cars)
			{
				dist = Vector3.Distance(Max.transform.position, x.transform.position);
				if(dist < 3 && !sitting)
				{
					car = x;
					sitButton.SetActive(true);
					break;
				}
				else sitButton.SetActive(false);
			}
		}
	
	}
	/// <summary>
	/// Zeroes the car's velocity, hands control from TrafficCarController to CarController and
	/// Rotation, and frames the camera on the car at distance 5.5 and height 3.
	/// </summary>
	public void isNear() // Function For Press of Sit Button
	{
		startDrive = true;
		if(car != null && !GameController.IsGamePaused && !GameController.IsGameOver)
		{
			car.gameObject.rigidbody.velocity = new Vector3(0,0,0);		
			car.GetComponent<Rotation>().enabled = true;
			car.GetComponent<CarController>().enabled = true;
			car.GetComponent<TrafficCarController>().enabled = false;
			controls.SetActive(true);
			punchButton.SetActive(false);
			joustick.SetActive(false);
			sitButton.SetActive(false);
			leaveButton.SetActive(true);
			GameObject.Find("Main Camera").GetComponent<SmoothFollow>().distance = 5.5f;
			GameObject.Find("Main Camera").GetComponent<SmoothFollow>().height = 3f;
			GameObject.Find("Main Camera").GetComponent<SmoothFollow>().SetTarget(car.transform);
			Max.SetActive(false);
			sitting = true;
			// Max is hidden but carried along as a child of the car, so he stays at this local
			// offset wherever the car goes.
			Max.transform.parent = car.transform;
			Max.transform.localPosition =  new Vector3(1.3f, .5f, 0);
		}
	}
	public void setFalse()
	{
		startDrive = false;
	}
	public void leaveCar()
	{
		if(sitting && !GameController.IsGamePaused && !GameController.IsGameOver)
		{
			car.gameObject.rigidbody.velocity = Vector3.zero;		
			car.GetComponent<Rotation>().enabled = false;
			car.GetComponent<CarController>().enabled = false;
			controls.SetActive(false);
			punchButton.SetActive(true);
			joustick.SetActive(true);
			sitButton.SetActive(true);
			leaveButton.SetActive(false);
			GameObject.Find("Main Camera").GetComponent<SmoothFollow>().distance = 3.25f;
			GameObject.Find("Main Camera").GetComponent<SmoothFollow>().height = 0.75f;
			GameObject.Find("Main Camera").GetComponent<SmoothFollow>().SetTarget(Max.transform);
			Max.SetActive(true);
			sitting = false;
			// Unparenting keeps his world position beside the car; the rotation set next then
			// applies in world space, facing him 90° about Y.
			Max.transform.parent = null;
			Max.transform.localRotation = Quaternion.Euler(0, 90, 0);
			car = null;
		}
	}
}
