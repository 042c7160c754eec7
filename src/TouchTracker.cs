/*
 * Tracks one finger from first contact to release and turns it into car controls by writing static
 * fields on PlayerCar_Script. The constructor records the finger and its first touch, then runs
 * Begin, which hit-tests the touch against the wheel, brake, race and gear rectangles, and then
 * Update. Update accumulates time and pushes the steering position or throttle direction for
 * whichever controls this finger took. End releases those controls and logs an average swipe
 * velocity.
 */
using UnityEngine;
 
[System.Serializable]
public class TouchTracker
{
 
	public int fingerId;
	public Touch touch;
	public bool isDirty;
	public float totalTime;
	public Touch firstTouch;
	private Transform cube;
	private Camera cameraC;
	public bool moveForward= false;
	public bool moveBackward= false;
	public bool Brakecontrol=false;
	public bool GearChange=false;
	public bool Racebutton=false;
	public bool steering=false;
	private PlayerCar_Script player;
	
	
	public TouchTracker (Touch firstTouch)
	{
		this.fingerId = firstTouch.fingerId;
 
		this.firstTouch = firstTouch;
		
		this.Begin(firstTouch);
		// Calling Update here makes the first frame count toward totalTime and applies steering or
		// throttle at once.
		this.Update(firstTouch);
	}


	
	public virtual void Update (Touch touch)
	{	
		this.touch = touch;
		// Update marks the tracker dirty each time it receives a touch; Clean clears the mark.
		isDirty = true;
 
		totalTime += Time.deltaTime;
		if (steering){
					PlayerCar_Script.touchPosition=touch.position;
				}
		if (moveForward){
						PlayerCar_Script.VerticalAxis=1;
					}
		if (moveBackward){
						PlayerCar_Script.VerticalAxis=-1;
					}
	}

	public virtual void Clean ()
	{
		isDirty = false;
	}

	//where the finger is first detected on screen coordinates
	public virtual void Begin (Touch touch)
	{
		Debug.Log ("started tracking finger " + fingerId );
		// Touch y counts up from the bottom, while the GUI rects count down from the top. For
		// example, y 100 on a 1080-high screen becomes 980.
		Vector2 finger =new Vector2(touch.position.x, Screen.height-touch.position.y);
		if (PlayerCar_Script.wheelPosition.Contains(finger)){
					PlayerCar_Script.isSteering=true;
					this.steering=true;
					// This uses the unflipped touch position against wheelCenter; Vector2.Angle is
					// unsigned, so the result is 0 to 180.
					PlayerCar_Script.wheelTempAngle= Vector2.Angle(Vector2.up, touch.position-PlayerCar_Script.wheelCenter);
					
					
				}
		if (PlayerCar_Script.BrakePadelrect.Contains(finger)){
					this.Brakecontrol=true;
					PlayerCar_Script.BrakeInverter=true;
				}
		if(PlayerCar_Script.Racepadelrect.Contains(finger)){
					PlayerCar_Script.Racepadelpress=true;
					// The gear flag decides direction: true sets forward, false sets backward, and
					// Update turns that into VerticalAxis 1 or -1.
					if (PlayerCar_Script.GearInverter==true){
						this.moveForward=true;
					}
					else{
						this.moveBackward=true;
					}
				}
		if(PlayerCar_Script.Gearpadelrect.Contains(finger)){
					this.GearChange=true;
					// Each tap on the gear pedal flips the gear, and End leaves that choice in
					// place.
					if (PlayerCar_Script.GearInverter==true){
						PlayerCar_Script.GearInverter=false;
					}
					else{
						PlayerCar_Script.GearInverter=true;
					}
				}
	}

	public virtual void End () {
		if (steering==true){
			steering=false;
			PlayerCar_Script.isSteering=false;
		}
		if (Brakecontrol==true){
			Brakecontrol=false;
			PlayerCar_Script.BrakeInverter=false;
			
		}
		if (moveForward==true){
			moveForward=false;
			PlayerCar_Script. Racepadelpress=false;
		}
		if (moveBackward==true){
			moveBackward=false;
			PlayerCar_Script. Racepadelpress=false;
		}
		Debug.Log ("ended tracking finger " + fingerId);
		// The velocity is the net pixel distance over the finger's whole time down. For example,
		// 300 px right in 0.5 s gives 600, which logs a swipe right.
		Vector2 velocity = touch.position - firstTouch.position;
		velocity /= totalTime;
		Debug.Log ("moved " + velocity);
		if(velocity.x >200 && (Mathf.Abs(velocity.y) < 200) ){
			Debug.Log("swipe right");
		}
		if(velocity.x <-200 && (Mathf.Abs(velocity.y) < 200) ){
			Debug.Log("swipe left");
		}
		
	}
}
