/*
 * Drives a waypoint-following traffic car through four WheelColliders. Each Update it measures the
 * distance to the "MAX" object, casts three short sensor rays that can cut the gas, applies motor
 * or brake torque, spins the tyre meshes, re-arms the gas from current speed, and steers toward
 * the current waypoint. Start must run first, because it finds Max. A hard hit from the object
 * named "Car0" ends the game once, and isNear hands control over to player-side components.
 */
using UnityEngine;


public class TrafficCarController : MonoBehaviour {
	public bool isTruck;
	public float maxSteer=30f;
	public float divider=30f;
	public float speedLimit=10f;
	
	public Transform[] TrailerTyre;
	public Transform[] wheels;
	public Transform[] frdisks;
	public Transform[] tyre;
	public float enginePower;
	public float power;
	public float brake;
	public float steer;
	public bool isForwardGear;
	bool apply_gas;
	
	void Start(){
		
		Max=GameObject.Find ("MAX");
		apply_gas=true;
		
		// With the default "steer" value of 15, this gives 270 / 15 = 18.
		divider = 270f/PlayerPrefs.GetInt("steer",15);	

		
		// Rigidbody.centerOfMass is in local space, so CenterOfMAss is an offset from the car's
		// pivot.
		this.GetComponent<Rigidbody>().centerOfMass = CenterOfMAss;
		
		startingPosition = this.transform.position;
	}
	
	#region Flocking
	public Vector3 CenterOfMAss; // center of mass
	[HideInInspector]
	public int waypoint; // for each waypoint
	public Transform[] target; // get the waypoints
	public Quaternion rotation;
	public Transform temp;
	RaycastHit hit; // raycast
	public float AreaforChangePAth; // the change waypoint area
	public float Rayheight;
	public float RightSensorlength;
	public float distancrFromBody;
	public float LeftSensorlength;
	public float RightAngle;
	public float LeftAngle;
	bool cought;
	public GameObject Max;
	float distt;
	public GameObject controls;
	public GameObject joustick;



	// Update
	void Update()
	{
		// Cached so that isNear, called from outside, can compare against 3.
		distt=Vector3.Distance(transform.position,Max.transform.position);
		// raycast that the car can walk
		if (Physics.Raycast(transform.position + (transform.up * Rayheight), transform.forward, out hit, 0.1f))
		{
			Debug.DrawLine(transform.position + (transform.up * Rayheight), hit.point, Color.yellow);
			// Any hit directly ahead within 0.1 units cuts the gas, whatever its tag.
			if(hit.collider.gameObject)
				apply_gas = false;
		}
		else if (Physics.Raycast(transform.position + (transform.right * RightSensorlength) + (transform.forward * distancrFromBody) + (transform.up * Rayheight),Quaternion.AngleAxis(RightAngle,transform.up) * transform.forward, out hit, 0.1f))
		{
			Debug.DrawLine(transform.position + (transform.right * RightSensorlength) + (transform.forward * distancrFromBody) + (transform.up * Rayheight), hit.point, Color.red);
			// Side sensors ignore the ground tags, so the road and verge never stop the car.
			if(hit.collider.tag!="Grass" && hit.collider.tag!="Street")
				apply_gas = false;
		}
		else if (Physics.Raycast(transform.position + (-transform.right * LeftSensorlength) + (transform.forward * distancrFromBody) + (transform.up * Rayheight),Quaternion.AngleAxis(-LeftAngle,transform.up) * transform.forward, out hit, 0.1f))
		{
			Debug.DrawLine(transform.position + (-transform.right * LeftSensorlength) + (transform.forward * distancrFromBody) + (transform.up * Rayheight), hit.point, Color.red);
			if(hit.collider.tag!="Grass" && hit.collider.tag!="Street")
				apply_gas = false;
		}	


		// Update decides gas in this order: the raycasts above, then the speed check below. A
		// sensor stop therefore lasts only one frame unless a ray hits again, because the speed
		// check re-arms the gas for the next frame.
		if (apply_gas ) {
			power = 0.6f; 
			CollidersPower();
		}
		else
			BrakesTheCAr();
		WheelRotation();
		temp = target[waypoint];
		
		//check if car speed is les than speed limit
		if (transform.GetComponent<Rigidbody>().velocity.magnitude < speedLimit  ){
			apply_gas = true;
		}else{
			apply_gas =false;
		}
		
		SteerTheCar ();
		
		//update distance
		distanceFromStart =  (startingPosition - transform.position).magnitude;
	}
	
	WheelCollider GetCollider(int n)
	{

		return wheels[n].gameObject.GetComponent<WheelCollider>();
	}
	void SteerTheCar()
	{
		// calc direction
		Vector3 relative = new Vector3( target[waypoint].transform.position.x, transform.position.y , target[waypoint].transform.position.z );
		
		// relative vector transform
		Vector3 relativevector = transform.InverseTransformPoint(relative);

		//check if the distance is less than Area For Change Path 
		if (relativevector.magnitude < AreaforChangePAth)
		{
			// The index advances and then wraps. With 4 targets, waypoint 3 becomes 4 and then 0.
			if (waypoint < target.Length ) {
				waypoint +=1;
				
			}
			if (waypoint == target.Length ){
				waypoint =0;
			}
			
		}

		// The unflattened target position is used here, so the car can also pitch toward raised
		// waypoints. The rate Time.deltaTime*5 gives a frame-rate-scaled turn.
		Quaternion targetRotation =  Quaternion.LookRotation(target[waypoint].transform.position-transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation , Time.deltaTime*5f);	
	}	
	
	// powering car
	
	float distanceFromStart;
	Vector3 startingPosition;
	
	void CollidersPower()
	{
		// This replaces the 0.6 set in Update, so the torque is 0.6 × enginePower. For example, an
		// enginePower of 500 gives 300.
		power = (0.6f * enginePower )*1f; 
		// Brake torque is cleared first, so braking from an earlier frame does not fight the
		// motor.
		GetCollider(0).brakeTorque = 0;
		GetCollider(1).brakeTorque = 0;
		GetCollider(2).brakeTorque = 0;
		GetCollider(3).brakeTorque = 0;
		GetCollider(0).motorTorque = power;
		GetCollider(1).motorTorque = power;
		GetCollider(2).motorTorque = power;
		GetCollider(3).motorTorque = power;
	}
	void BrakesTheCAr()
	{
		
		GetCollider(0).motorTorque = 0;
		GetCollider(1).motorTorque = 0;
		GetCollider(2).motorTorque = 0;
		GetCollider(3).motorTorque = 0;
		
		// Brake torque scales with mass. For example, a 1000 kg body gets 500.
		GetCollider(0).brakeTorque = (rigidbody.mass * 0.5f );
		GetCollider(1).brakeTorque = (rigidbody.mass * 0.5f );
		GetCollider(2).brakeTorque = (rigidbody.mass * 0.5f );
		GetCollider(3).brakeTorque = (rigidbody.mass * 0.5f );
	}
	
	void WheelRotation () {
		// Each mesh turns rpm × 4 × deltaTime degrees about its local x axis. These are visual
		// only.
		tyre[0].Rotate(GetCollider(0).rpm * 4f * Time.deltaTime, 0, 0);
		tyre[1].Rotate(GetCollider(1).rpm * 4f * Time.deltaTime, 0, 0);
		tyre[2].Rotate(GetCollider(2).rpm * 4f * Time.deltaTime, 0, 0);
		tyre[3].Rotate(GetCollider(3).rpm * 4f * Time.deltaTime, 0, 0);
		
		if(isTruck)
		{
			// All trailer tyres follow collider 0's rpm at a 6× rate.
			TrailerTyre[0].Rotate(GetCollider(0).rpm * 6f * Time.deltaTime, 0, 0);
			TrailerTyre[1].Rotate(GetCollider(0).rpm * 6f * Time.deltaTime, 0, 0);
			TrailerTyre[2].Rotate(GetCollider(0).rpm * 6f * Time.deltaTime, 0, 0);
		}
		
	}

		private void OnCollisionEnter(Collision colided){
		if(colided.gameObject.name=="Car0"){
			// The cought flag ensures a single game-over message, even with repeated impacts.
			if((colided.relativeVelocity.magnitude)>2 && cought==false){
				cought=true;
				thiefCought();
			}
		}
	}

	void thiefCought(){
		// Calls GameOverMessage with argument 1 on any script attached to "Main Camera".
		GameObject.Find("Main Camera").SendMessage("GameOverMessage",1);
	}

	public void isNear(){
		// Within 3 units, the car becomes kinematic and player components take over. This script
		// then disables itself, which stops Update.
		if(distt<3)
		{

		this.transform.GetComponent<Rigidbody>().isKinematic=true;
		this.transform.GetComponent<Rotation>().enabled=true;
		this.transform.GetComponent<CarController>().enabled=true;
			controls.SetActive(true);
			joustick.SetActive(false);
			GameObject.Find("Main Camera").GetComponent<SmoothFollow>().distance=5.5f;
			GameObject.Find("Main Camera").GetComponent<SmoothFollow>().height=3f;
			GameObject.Find("Main Camera").GetComponent<SmoothFollow>().SetTarget( GameObject.Find("Car_Standard").transform);
			Max.SetActive(false);
		this.enabled=false;


		}

	}
	#endregion
}
