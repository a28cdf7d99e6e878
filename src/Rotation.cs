using UnityEngine;

/// <summary>
/// On-screen steering wheel. total is the wheel angle in degrees, clamped to ±270, and each change
/// is passed on as steer = total / divider.
/// </summary>
public class Rotation : MonoBehaviour{
		// this flag manage rotation stop process
		bool flag;
		// this flag manage mouse up
		bool isMouseUp;
		//rect object to draw steering wheel
		Rect steeringRect;
		//rect object to register user touch/input 
		Rect steeringTouchRect;
		//this will show steering wheel
		public Texture2D texture_steering ;
		//this is x position to draw steering wheel
		float stx;
		//this is y position to draw steering wheel
		
		float sty;
		//this is link to carcontroller script
		CarController carScript;
		//point1 of line
		Vector2 p1;
		
		//point2 of line
		Vector2 p2;
		
		//store 2nd touch
		float angle2;
		
		//store 1st touch
		float angle1;
		
		//this will store gesture is how much looped
		float total;
		
		//store previous interation looped
		float prevtotal;
		
		
		//tells if rotation clockwise
		bool isClockwise;
		
		//pause rotation
		bool isPaused;
		
		//user platform android or ios
		RuntimePlatform Platform;

		RaycastHit hit;
		RaycastHit hit2;

		//index of the touch that grabbed the steering wheel
		int steeringTouchPoint;
	
	/// <summary>
	/// isPaused stops all input handling and recentring. Drawing is controlled separately in OnGUI.
	/// </summary>
	void Pause(bool val)
	{
		isPaused= val;
	}
	// Use this for initialization
	void Start () {
		//Resources.Load function to load assets
		texture_steering= (Texture2D) Resources.Load("steering",typeof(Texture2D));
		
		
		// get x and y
		sty=Utils.getY(240);
		stx=Utils.getX(40);
		
		
		
		flag=false;
		
		//this reference script of game object
		carScript=GetComponent<CarController>();
		//this user to touch rect draw under steering wheel
		steeringRect=new Rect(stx,sty,Utils.getX(texture_steering.width-40),Utils.getX(texture_steering.height-40));
		// Touch area in GUI coordinates, where y grows downward. It starts at the left screen edge
		// and 30 pixels above the drawn wheel.
		steeringTouchRect=new Rect(0,sty-30,Utils.getX(texture_steering.width-40),Utils.getY(texture_steering.height));
		
		// The OSX and Windows editors use keyboard and mouse instead of touches.
		Platform=Application.platform;
		
	}
	
	/// <summary>
	/// Static, so one value hides or shows every wheel.
	/// </summary>
	public static bool stopsteer = true; 
	
	
	// Update is called once per frame
	void Update () {
		
		if(!isPaused){
			
			
			
			int count = Input.touchCount;
			if(Platform == RuntimePlatform.OSXEditor || Platform == RuntimePlatform.WindowsEditor)
			{
				//User native UI control if its in PC 
				
				if(Input.GetAxis("Horizontal")>0){
					isMouseUp=false;
					// Full key press adds 8 degrees per frame, so the turning speed depends on
					// frame rate.
					total+=Input.GetAxis("Horizontal")*8;
					carScript.steer=total/carScript.divider ;
				}
				
				
				if(Input.GetAxis("Horizontal")<0){
					isMouseUp=false;
					total+=Input.GetAxis("Horizontal")*8;
					carScript.steer=total/carScript.divider ;
				}
				else if(Input.GetAxis("Horizontal")==0 ){
				}
				
				
				if( Input.GetMouseButtonDown(0)) { 
					OnDown(new Vector2( Input.mousePosition.x,  Input.mousePosition.y)); 
				} 
				
				
				if( Input.GetMouseButton(0)) { 
					OnDrag(new Vector2( Input.mousePosition.x,  Input.mousePosition.y)); 
				} 
				else if ( Input.GetMouseButtonUp(0) ) 
				{ 
					OnUp();
				} 
				
			}
			else
			{
				
				
				//if there is no touch means finger is off the screen then steering wheel
				//is not being used this will pass some checks so rotation can load back to 0
				if (count == 0) {
					// With no finger down, OnUp lets the wheel spring back toward zero.
					OnUp();
				}
				//start touch listener
				for (int i = 0; i < Input.touchCount; i ++) {
					
					//get the found touch
					Touch touch = Input.GetTouch(i);
					//if touch is down then check if touch position is in bounds
					if (touch.phase == TouchPhase.Began
					    && isInBounds(touch.position))
					{
						
						//then goto OnDown function
						OnDown(touch.position);
						//and get touch point
						steeringTouchPoint = i;
						
					}
					
					//if touch position has changed means dragging then goto OnDrag function
					if (touch.phase == TouchPhase.Moved
					    && isInBounds(touch.position))
					{
						OnDrag(touch.position);
					}
					//if fingure up / touch is off then goto OnUp funciton
					else if(touch.phase == TouchPhase.Ended )
					{
						// Only the touch index that began on the wheel ends the steering. Other
						// fingers lifting leave it alone.
						if(i == steeringTouchPoint)
							{
								OnUp();
							}
					}
					else if (touch.phase == TouchPhase.Canceled)
					{
						if(i == steeringTouchPoint)
						{
							OnUp();
						}
					}
				}
			}
			// Springs back toward zero by Utils.getX(14) each frame, and snaps to 0 when it would
			// cross. For a step of 14, 30 goes to 16, then 2, then 0.
			if(isMouseUp){
				if(total>0){
					total-=Utils.getX(14);
					if(total<0){
						total=0;
						isMouseUp=false;
					}
					carScript.steer=total/carScript.divider ;
				}
				else if(total< 0){
					total+=Utils.getX(14);
					if(total>0){
						total=0;
						isMouseUp=false;
					}
					carScript.steer=total/carScript.divider ;
				}
				
				
			}
			
		}
		
	}
	
	bool isInBounds(Vector2 position)
	{
		// Touch y counts up from the bottom, so it is flipped to match the GUI rect.
		Vector2 testPosition = new Vector2(position.x,Screen.height - position.y);
		
		return steeringTouchRect.Contains(testPosition); 
	}
	
	/*
	 * executed when steering wheel is rotated.
	 * */
	void OnDown(Vector2 touch)
	{
		
		
		isMouseUp=false;
		
		//get 1st touch
		p1 = touch;
		
		//get angle of line between center of steering wheel and 1st touch
		angle1 = GetAngleOfLineBetweenTwoPoints(new Vector2(stx+steeringRect.width/2, Screen.height-sty-steeringRect.height/2),p1);
		
	}
	
	/*
	 * executed when steering wheel is being rotated.
	 * */
	void OnDrag(Vector2 touch)
	{
		
		//calculate 2nd angle
		angle2 = GetAngleOfLineBetweenTwoPoints(new Vector2(stx+steeringRect.width/2, Screen.height-sty-steeringRect.height/2),touch);
		
		
		// Clamped here and again in OnGUI.
		if(total>270){
			total=270;
		}
		
		if(total<-270){
			total=-270;
		}
		
		//since angle 2 (that mean angle controller wheel is new touch)
		//which become angle 1 later, change to new angle
		//if different from angle 1 then calculate product
		//and rotate else no rotation
		
		int val1=(int)(angle1);
		int val2=(int)(angle2);
		
		// The angle is only applied when both readings share a sign. Crossing the 0 or ±180 line
		// would otherwise add a jump of nearly 360.
		if(val1!=val2){
			//consider angle from -? to 0 and no smaller than -?
			//that will cause (axis error)
			if(val1<0 && val2<0){
				// Example: going from -10 to -30 adds 20. Going from 30 to 10 also adds 20, so
				// clockwise motion raises total in both halves.
				total=total+Mathf.Abs(val2)-Mathf.Abs(val1);
				carScript.steer=total/carScript.divider ;
			}
			
			//consider angle from ?? to 180 and no bigger than 180
			//that will cause (axis error)
			if(val1>0 && val2>0){
				total=total+Mathf.Abs(val1)-Mathf.Abs(val2);
				carScript.steer=total/carScript.divider ;
			}
			
			if(total>=prevtotal){
				isClockwise=true;
			}else if(total<=prevtotal){
				isClockwise=false;
			}
			
			prevtotal=total;
		}
		//set angle 2 into angle 1
		angle1 = angle2;
		
		p1=touch;
	}
	
	/*
	 * when user finger move up from
	 * */
	void OnUp()
	{	
		//make sure angle2 tranfer to angle 1
		angle1=angle2;
		
		//enable mouseup
		isMouseUp=true;
		
		
	}
	
	
	float GetAngleOfLineBetweenTwoPoints(Vector2 p1, Vector2 p2){
		float xDiff = p2.x - p1.x;
		float yDiff = p2.y - p1.y;
		
		
		
		return Mathf.Atan2(yDiff, xDiff) * (180 / Mathf.PI);
	}

	
	void OnGUI() {
		
		if(transform!=null)
		{
		//if total rotation is above 270
		//then reset
		
		if(total>270){
			total=270;
		}
		
		if(total<-270){
			total=-270;
		}
		
		
		GUI.color=new Color32(255,255,255,150);
		GUI.depth=2;
		GUI.color=new Color32(255,255,255,255);
		
		//rotate steering wheel texture
		GUIUtility.RotateAroundPivot( total, new Vector2(stx+steeringRect.width/2,sty+steeringRect.height/2 ) );
		
		// The wheel is hidden when time is over or the game is paused, even though input is still
		// read.
		if(stopsteer && !TimeController.isTimeOver && !TimeController.isGamePaused){
			
			GUI.DrawTexture(steeringRect,texture_steering);
			
		}
		
		
	}
}
}
