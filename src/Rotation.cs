/*
 * On-screen steering wheel. Drags around the wheel's centre change total, an angle in degrees
 * clamped to plus or minus 270. OnGUI rotates the drawn texture by total, and total divided by
 * CarController.divider becomes its steer. OnDown records the starting angle, OnDrag adds each
 * change, and OnUp sets isMouseUp so Update eases total back to zero.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
	public Camera hcamera;
	bool flag;

	bool isMouseUp;
	
	Rect steeringRect;
    Rect steeringRect2;
   
    public	Texture2D texture_steering;
	
	float stx, sty;
	
	
	CarController carScript;
	
	Vector2 p1;
	Vector2 p2;
	
	float angle2;
	float angle1;
	
	float total;
	float prevtotal;
	
	bool isClockwise;
	
	bool isPaused;
	
	int Platform;

	RaycastHit hit;
	RaycastHit hit2;

    private void Pause(bool val) {
		isPaused = val;
	}

	int steeringTouchPoint;
	
	void Start(){
		texture_steering = (Texture2D)Resources.Load("steering", typeof(Texture2D));	
		sty =  Utils.getY(220f);
		stx =  Utils.getX(62f);
		
		flag =false;
		carScript = (CarController)transform.GetComponent ("CarController");
        steeringRect = new Rect(stx, sty, Utils.getX(texture_steering.width) - 55f, Utils.getX(texture_steering.height) - 55f);
        // steeringRect2 is the wider hit area that isInBounds tests; it starts at the left screen
        // edge.
        steeringRect2 = new Rect(0, sty - 30f, Utils.getX(texture_steering.width + 60), Utils.getY(texture_steering.height + 140));
        
	
		 Platform = (int)Application.platform;

			for(int i=0;i<Camera.allCameras.Length;i++){
				if(Camera.allCameras[i].name == "hcamera"){
					hcamera = Camera.allCameras[i];
				}
			}
	

}

	void Update()
    {
    	if(!isPaused)
    	{
			Ray ray;
			
			ray = hcamera.ScreenPointToRay (Input.mousePosition);
			
		
			if(Platform == 0 || Platform == 7)
			{
				//For the Unity editor
				if(Input.GetAxis("Horizontal") > 0)
				{
					isMouseUp = false;
					// Each frame the axis is held adds the axis value times 8 to total and cancels
					// any easing back to centre.
					total += Input.GetAxis("Horizontal")*8f;
	    			carScript.steer = total/carScript.divider;
				}
			    
				if(Input.GetAxis("Horizontal") < 0)
				{
					isMouseUp = false;
					
					total += Input.GetAxis("Horizontal")*8f;
	    			carScript.steer = total/carScript.divider;
				}
				
			    if (Input.GetMouseButtonDown(0))
    			{
    				OnDown(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
    			}
    		
    			if (Input.GetMouseButton(0))
    			{
    				OnDrag(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
    			}
    			else if (Input.GetMouseButtonUp(0))
    			{
    				OnUp();
    			}
			}
			else
			{
				//For the Ios and Wp8
				if(Input.touchCount == 0)
					OnUp();
		    
				// With no touches, OnUp runs every frame. A touch that begins inside the area
				// becomes the steering touch, but any touch moving inside the area drags the
				// wheel. Only the steering touch's index releases it.
				for (int i = 0; i < Input.touchCount; ++i) {
					Touch touch = Input.GetTouch(i);
					ray = hcamera.ScreenPointToRay (touch.position);
				
					if (touch.phase == TouchPhase.Began) {
							if (isInBounds(touch.position))
							{
							OnDown(touch.position);
							steeringTouchPoint = i;
							}
						} if (touch.phase == TouchPhase.Moved) {
							if (isInBounds(touch.position))
							{
							OnDrag(touch.position);
							}
						} else if (touch.phase == TouchPhase.Canceled)
						{
							if(i == steeringTouchPoint)
								 OnUp();
						} else if (touch.phase == TouchPhase.Ended) {
							if(i == steeringTouchPoint)
								OnUp();
						}
				}
			}
			
			// After release, total steps toward zero by Utils.getX(14f) each frame. If that step
			// were 14, a total of 20 goes to 6, then clamps at 0 and easing stops.
			if(isMouseUp)
			{
				if (total > 0)
				{
					total -= Utils.getX(14f);
					
					if(total < 0f)
					{
						total = 0f;
						isMouseUp = false;
					}
					carScript.steer = total/carScript.divider;
				}
				else if (total < 0)
				{
					total += Utils.getX(14f);
					if (total > 0f)
					{
						total = 0f;
						isMouseUp = false;
					}
					carScript.steer = total/carScript.divider;
				}
			}
    	}
    }
    
    bool isInBounds(Vector2 position) {
		// Input y counts up from the bottom, while GUI rectangles count down from the top, so y is
		// flipped before testing.
		Vector2 pos2 = new Vector2(position.x, Screen.height - position.y);
		return steeringRect2.Contains(pos2);
	}
    
    void OnDown(Vector2 touch)
    {
    	isMouseUp = false;
    	
    	p1 = touch;
    	// The wheel centre is converted to input coordinates, so angles run counterclockwise from
    	// the right, in degrees.
    	angle1 = GetAngleOfLineBetweenTwoPoints(new Vector2(stx + (steeringRect.width/2), Screen.height - sty - (steeringRect.height/2)), p1);
    }
    
    void OnDrag(Vector2 touch)
    {
    	// angle2 is measured from p1, which still holds the previous call's point; p1 moves to the
    	// new touch only at the end.
    	angle2 = GetAngleOfLineBetweenTwoPoints(new Vector2(stx + (steeringRect.width/2), Screen.height - sty - (steeringRect.height/2)), p1);
    
	    // The clamp runs before this step's change, so total can pass plus or minus 270 until the
	    // next clamp here or in OnGUI.
	    if (total > 270f)
	    	total = 270f;
	    if (total < -270f)
			total = -270f;

		int a1 = (int)angle1;
		int a2 = (int)angle2;
		if(a1 != a2)
		{
			// Only moves within one half are counted. Going from 30 to 20 degrees above centre
			// adds 10, a clockwise turn. A step whose angles differ in sign, or where either is 0,
			// adds nothing.
			if(a1 < 0 && a2 < 0)
			{
					total = total + Mathf.Abs(a2) - Mathf.Abs(a1);
	    			carScript.steer = total/carScript.divider;
			}
			if(a1 > 0 && a2 > 0)
			{
					total = total + Mathf.Abs(a1) - Mathf.Abs(a2);
	    			carScript.steer = total/carScript.divider;
			}
			
			if(total >= prevtotal)
			{
				isClockwise =true;
				
			}else if(total <= prevtotal)
			{
				isClockwise =false;
			}
			
			prevtotal = total;
		}
		
		angle1 = angle2;
    
    	p1 = touch;
    }
    
    void OnUp()
    {
    	angle1 = angle2;
    	isMouseUp = true;
    }
    
    float GetAngleOfLineBetweenTwoPoints(Vector2 p1, Vector2 p2)
	{
		float xDiff = p2.x - p1.x;
		float yDiff = p2.y - p1.y;
		return Mathf.Atan2(yDiff, xDiff) * (180 / Mathf.PI);
	}
    
    void OnGUI()
	{
		if(transform != null)
		{

			
			
			if (total > 270f)
		    	total = 270f;
		    if (total < -270f)
				total = -270f;
				
	    	GUI.color = new Color32(255,255,255,150);
	    	GUI.depth = 2;
			
			GUI.color = new Color32(255,255,255,255);
			
			// Rotation is about the wheel centre in GUI coordinates, where positive total turns
			// the texture clockwise on screen.
			GUIUtility.RotateAroundPivot(total, new Vector2(stx + (steeringRect.width/2), sty + (steeringRect.height/2)));
				if (!GameController.IsGameOver && !GameController.IsGamePaused) {
					GUI.DrawTexture (steeringRect, texture_steering);
				}
		}
	}
}
