/*
 * Drives a vehicle built on WheelColliders from on-screen Gas, Break and gear sprites. Start loads
 * the button sprites, finds the UI objects and the camera named hcamera, and starts a looping
 * engine AudioSource. Each Update then raycasts from hcamera through the mouse or through every
 * touch, depending on the stored platform code. The hits become the latched apply_gas,
 * apply_brakes and isForwardGear flags, with matching sprite swaps and an engine pitch ramp. The
 * flags are then turned into motor or brake torque on four colliders, and the visible tyres and
 * disks follow the colliders. Other code changes its state through Pause, stopAllSounds,
 * isGameStarted and SetGameOverWithCrash.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{

	//	parameters
	public Transform[] wheels;
	/// <summary>
	/// Only entries 0 and 1 are used; their local Y rotation copies the steer angle of colliders 0
	/// and 1.
	/// </summary>
	public Transform[] frdisks;
	public Transform[] tyre;
	/// <summary>
	/// Read only while isTrailer is set; entries 0 to 2 all spin at collider 0's rpm.
	/// </summary>
	public Transform[] TrailerTyre;
	private GameObject trailer;
	public bool isTrailer;
	private GameObject car;
	/// <summary>
	/// Written to the rigidbody on every Update, so changes in the inspector take effect while
	/// running.
	/// </summary>
	public Vector3 Center_of_Mass;
	public Vector3 Center_of_Mass_Break;
	/// <summary>
	/// Recomputed from zero each Update: a throttle factor of ±0.6, scaled by enginePower, then
	/// applied as motor torque.
	/// </summary>
	public float power;
	public float brake;
	public float steer;

	/// <summary>
	/// Sign of the throttle: true gives +0.6 and false gives -0.6; each press on the gear sprite
	/// toggles it.
	/// </summary>
	public bool isForwardGear = true;
	public float enginePower = 30.0f;
	public float maxSteer = 30;
	private int  keypressed;
	public GameObject gas;
	public GameObject breakpad;
	public GameObject gear;
	public GameObject gear_base;

	/// <summary>
	/// Latched across frames until a release event or the no-touch reset clears them; every handler
	/// that sets one clears the other, so at most one is true.
	/// </summary>
	private bool apply_gas;
	private bool apply_brakes;
	private bool isPaused;
	public Camera hcamera;
	private bool  animat;
	private CarController carscript;
	//	swipe
	private Vector3 v3StartRot;
	private Vector2 v2Axis;
	private float fStartAngle;
	public float divider = 30f;
	private bool flag;
	private Vector2 lastMousePosition;

	//	circle wheel
	public float totalRotation;
	private bool reachedMaxRotation;
	private bool isMouseUp;
	/// <summary>
	/// Numeric value of Application.platform taken in Start; Update sends codes 0 and 7 to the
	/// mouse path and every other code to the touch path.
	/// </summary>
	private int platform;
	public int i;
	private RaycastHit hit,hit2;
	private Ray ray;
	private bool isGameOver;
	public bool isFourWheelDrive;
	private bool isGameStart;

	public AudioClip sound_carIdle;
	public AudioSource carIdle_audio;
	private Sprite BreakPressed,RacePressed,GearChanged,BreakImage,RaceImage,GearImage;
	private string gearstring = "Forward";
	/// <summary>
	/// Level time stamp; once more than 0.9 s have passed while isCollisionEnable is false, Update
	/// sets that flag back to true.
	/// </summary>
	private float timeToCollide = 0.0f;
	private bool isCollisionEnable = true;

	private string previousCollider = string.Empty;

	Texture2D handleTexture;
	bool touchDown;

	void Start ()
	{
		sound_carIdle = Resources.Load<AudioClip>("Sounds/carSound");
		trailer = GameObject.Find("Trailer");
		BreakPressed = (Sprite)Resources.Load("GearAndBreak/Brake-2",typeof(Sprite));
		BreakImage = (Sprite)Resources.Load("GearAndBreak/Brake-1",typeof(Sprite));
		RacePressed = (Sprite)Resources.Load("GearAndBreak/Race-2",typeof(Sprite));
		RaceImage = (Sprite)Resources.Load("GearAndBreak/Race-1",typeof(Sprite));
		GearChanged = (Sprite)Resources.Load("GearAndBreak/reverse",typeof(Sprite));
		GearImage = (Sprite)Resources.Load("GearAndBreak/drive-1",typeof(Sprite));

		timeToCollide = Time.timeSinceLevelLoad;
		isCollisionEnable = true;
		isForwardGear = true;

		apply_gas = false;
		apply_brakes = false;
		platform = (int)Application.platform;
		carscript = (CarController) transform.GetComponent ("CarController");
		flag = false;
		isGameStart = false;
		
		gas = GameObject.Find("Gas");
		breakpad = GameObject.Find("Break");
		gear = GameObject.Find("gear");
		// If several cameras are named hcamera, the last one in Camera.allCameras wins; if none
		// is, hcamera keeps its inspector value.
		for(int i = 0; i < Camera.allCameras.Length;i++)
		{
			if(Camera.allCameras[i].name == "hcamera")
			{
				hcamera = Camera.allCameras[i];
			}
		}
		// Example: with the stored steer value at its default of 10, divider is 27; the division
		// is in floats, so a stored 0 gives infinity rather than an exception.
		divider = 270f / PlayerPrefs.GetInt("steer", 10);

		isFourWheelDrive = PlayerPrefs.GetInt ("fourwheeldrive") == 1 ? true : false;
		handleTexture = (Texture2D)Resources.Load("handle",typeof(Texture2D));

		// The engine source is created at runtime and loops from the start; Update only raises and
		// lowers its pitch.
		carIdle_audio = this.transform.gameObject.AddComponent<AudioSource>();
		carIdle_audio.clip = sound_carIdle;
		carIdle_audio.playOnAwake = false;
		carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
		carIdle_audio.volume = 0.6f;
		carIdle_audio.loop = true;
		carIdle_audio.Play ();
	}

	public void isGameStarted(bool str)
	{
		isGameStart = str;
	}

	void Update () 
	{
		ray = hcamera.ScreenPointToRay(Input.mousePosition);

		if(Input.touchCount > 0)
		{
			ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
		}


		rigidbody.centerOfMass = Center_of_Mass;

		// Cleared every frame so that torque comes only from this frame's flags.
		power = 0.0f;
		brake = 0.0f;
		int i = 0;
		int fCount =  Input.touchCount;
		// With no fingers down on platform codes 11 or 8, both flags are cleared, so gas and brake
		// stop whenever nothing touches the screen.
		if (fCount == 0) {
			if (platform == 11 || platform == 8) {
				power = 0.0f;
				brake = 0.0f;
				apply_brakes = false;
				apply_gas = false;
			}
		} 

		touchDown = false;

		// Gas acts on every frame the button is held over it, while Break and gear act only on the
		// press frame; the flags are cleared only when the release ray lands on Gas or Break.
		if (platform == 0 || platform == 7) {

				ray = hcamera.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit)) { 
					if (Input.GetMouseButton (0)) {
						if (hit.collider.gameObject.name == "Gas") {

							apply_gas = true;
							apply_brakes = false;
							touchDown = true;
							gas.GetComponent<SpriteRenderer> ().sprite = RacePressed;
						}
					}
				}
				if (Input.GetMouseButtonDown (0)) {
					if (Physics.Raycast (ray, out hit)) {
						if (hit.collider.gameObject.name == "Break") {
							breakpad.GetComponent<SpriteRenderer> ().sprite = BreakPressed;
							apply_brakes = true;
							apply_gas = false;
						}
						if (hit.collider.gameObject.name == "gear") {
							if (isForwardGear) {
								gear.GetComponent<SpriteRenderer> ().sprite = GearChanged;
							} else {
								gear.GetComponent<SpriteRenderer> ().sprite = GearImage;
							}
							// The sprite shows the gear being switched to: leaving forward shows
							// the reverse image.
							isForwardGear = !isForwardGear;
						}
					}
				}

				if (Input.GetMouseButtonUp (0)) {
					if (Physics.Raycast (ray, out hit)) {
						if (hit.collider.gameObject.name == "Gas") {
							gas.GetComponent<SpriteRenderer> ().sprite = RaceImage;
							power = 0.0f;
							brake = 0.0f;
							apply_brakes = false;
							apply_gas = false;
						}
						if (hit.collider.gameObject.name == "Break") {
							breakpad.GetComponent<SpriteRenderer> ().sprite = BreakImage;
							brake = 0.0f;
							apply_brakes = false;
							apply_gas = false;
						}
					}
				}

			// Pitch rises 0.01 per frame while gas is held, up to about 1.41, and falls 0.02 per
			// frame toward 1.0 after release; from 1.0 it takes about 40 frames to pass 1.4.
			if (touchDown) {
				if (carIdle_audio.pitch <= 1.4f) {
					carIdle_audio.pitch += 0.01f;
				}
			} else if (!touchDown) {
				if (carIdle_audio.pitch > 1.0f) {
					carIdle_audio.pitch -= 0.020f;
				} else if(carIdle_audio.pitch < 0.0f){ 
					carIdle_audio.pitch = 0;
				}
			}
		} 
		else 
		{ 



			bool isCollision = false;
			// Each finger is handled on its own, so gas and brake can be held by different
			// fingers; if both begin in the same frame, the higher touch index sets the flags. The
			// loop is skipped once isGameOver is set.
			for(i = 0;i< fCount && isGameOver != true;i++)
			{	
				var item = Input.GetTouch (i);
				ray = hcamera.ScreenPointToRay(item.position);
				if(Physics.Raycast(ray,out hit))
				{
						if (item.phase == TouchPhase.Began) {			
						if (hit.collider.gameObject.name == "Gas") {
							gas.GetComponent<SpriteRenderer> ().sprite = RacePressed;
							apply_gas = true;
							apply_brakes = false;

						}
						if (hit.collider.gameObject.name == "Break") {
							breakpad.GetComponent<SpriteRenderer> ().sprite = BreakPressed;
							apply_brakes = true;
							apply_gas = false;
						}
						if (hit.collider.gameObject.name == "gear") {
							if (isForwardGear) {
								gear.GetComponent<SpriteRenderer> ().sprite = GearChanged;
							} else {
								gear.GetComponent<SpriteRenderer> ().sprite = GearImage;
							}
							isForwardGear = !isForwardGear;
						}
					}


					if (item.phase == TouchPhase.Ended) {
						if (hit.collider.gameObject.name == "Gas") {
							gas.GetComponent<SpriteRenderer> ().sprite = RaceImage;
							power = 0.0f;
							brake = 0.0f;
							apply_brakes = false;
							apply_gas = false;
						}
						if (hit.collider.gameObject.name == "Break") {
							breakpad.GetComponent<SpriteRenderer> ().sprite = BreakImage;
							power = 0.0f;
							brake = 0.0f;
							apply_brakes = false;
							apply_gas = false;
						}
					
					}

				}
			}
			// The second pass looks for any finger over Gas, in any phase, so a held gas finger
			// keeps touchDown true from frame to frame.
			touchDown = false;
			for (i = 0; i < fCount && !isGameOver; i++) {
				var item = Input.GetTouch (i);
				ray = hcamera.ScreenPointToRay (item.position);
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider.gameObject.name == "Gas") {
						touchDown = true; 
						break;
					}
				} 
			}

			// While pitch is at or below 1.4, this sets gas again and so overrides a brake pressed
			// in the same frame by another finger; above 1.4 the brake press holds.
			if (carIdle_audio.isPlaying && touchDown) {
				if (carIdle_audio.pitch <= 1.4f) {
					carIdle_audio.pitch += 0.01f;
					apply_gas = true;
					apply_brakes = false;
				}
			} else if (carIdle_audio.isPlaying && !touchDown && carIdle_audio.pitch >= 1.0f) { 
				carIdle_audio.pitch -= 0.020f;
				power = 0.0f;
				brake = 0.0f;
				apply_gas = false;
			}

		}


		// Gas takes precedence over brakes. With the default enginePower of 30, gas gives ±18
		// motor torque (0.6 × 30); braking with a 1000 kg rigidbody gives 120 brake torque.
		if (apply_gas) {
			if (isForwardGear) {
				power = 0.6f;
			} else {
				power = -0.6f;
			}
		} else if (apply_brakes) {
			brake = rigidbody.mass * 0.12f;
			
		}


		power = power * enginePower * 1f;
		
		GetCollider(0).steerAngle = steer;
		GetCollider(1).steerAngle = steer;
		
		// A positive brake sets brake torque on all four colliders and leaves motor torque as it
		// was; otherwise the brakes are released and power goes to all four.
		if(brake > 0.0f) {
	
			GetCollider(0).brakeTorque = brake;
			GetCollider(1).brakeTorque = brake;
			GetCollider(2).brakeTorque = brake;
			GetCollider(3).brakeTorque = brake;
		}
		else
		{
			GetCollider(0).brakeTorque = 0.0f;
			GetCollider(1).brakeTorque = 0.0f;
			GetCollider(2).brakeTorque = 0.0f;
			GetCollider(3).brakeTorque = 0.0f;
			
			GetCollider(0).motorTorque = power;
			GetCollider(1).motorTorque = power;
			GetCollider(2).motorTorque = power;
			GetCollider(3).motorTorque = power;

			if(isFourWheelDrive)
			{
			}
		}
			// Wheel Frsiks
		frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle, 0);
		frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0);
			
			// Wheels
		tyre[0].Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0);
		tyre[1].Rotate(GetCollider(1).rpm * 6 * Time.deltaTime, 0, 0);
		tyre[2].Rotate(GetCollider(2).rpm * 6 * Time.deltaTime, 0, 0);
		tyre[3].Rotate(GetCollider(3).rpm * 6 * Time.deltaTime, 0, 0);

		if(isTrailer)
		{
			TrailerTyre[0].Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0);
			TrailerTyre[1].Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0);
			TrailerTyre[2].Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0);
		}
		if (Time.timeSinceLevelLoad - timeToCollide > 0.9f && !isCollisionEnable) {
			isCollisionEnable = true;
		}

	}

	public void stopAllSounds()
	{
		carIdle_audio.Stop ();
	}
	
	/// <summary>
	/// Fetches the WheelCollider on wheels[n] on each call; wheels must hold at least four entries
	/// for Update.
	/// </summary>
	WheelCollider GetCollider (int n)
	{
		
		return wheels[n].gameObject.GetComponent<WheelCollider>();
	}
	
	
	
	/// <summary>
	/// Clears both flags and holds the car with a brake torque of 0.028 × mass on every collider
	/// (28 for a 1000 kg body); motor torque is zeroed only on colliders 2 and 3.
	/// </summary>
	public void Pause(bool val)
	{
		isPaused = val;
		power = 0.0f;
		brake = 0.0f;
		apply_brakes = false;
		apply_gas = false;
		GetCollider(0).brakeTorque = rigidbody.mass * 0.028f;
		GetCollider(1).brakeTorque = rigidbody.mass * 0.028f;
		GetCollider(2).brakeTorque = rigidbody.mass * 0.028f;
		GetCollider(3).brakeTorque = rigidbody.mass * 0.028f;
		GetCollider(2).motorTorque = 0;
		GetCollider(3).motorTorque = 0;

	}

	/// <summary>
	/// Setting it true stops the touch loops in Update from reading fingers; the mouse path does
	/// not check it.
	/// </summary>
	void SetGameOverWithCrash(bool val)
	{
		isGameOver = val;
	}

	/// <summary>
	/// These three checks look only at the phase of the first touch and return false when there are
	/// no touches.
	/// </summary>
	bool isTouchDown()
	{
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				return true;
			}
		}
		return false;
	}
	bool isTouchMoved()
	{
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				return true;
			}
		}
		return false;
	}
	bool isTouchEnded()
	{
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				return true;
			}
		}
		return false;
	}
}
