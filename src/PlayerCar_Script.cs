/*
 * Drives the player's car in a timed parking level. Update turns the throttle, brake and steering
 * values into WheelCollider torque and steer angles, shifts gears from wheel speed, and routes
 * touches to TouchTracker objects. OnGUI draws the pedals, gear, countdown, chance count and a
 * rotating steering wheel, and shows the pause, game-over and level-complete panels, each of which
 * sets Time.timeScale to 0. Crashes into named obstacles spend chances, and touching the
 * wincollider object ends the level. Many inputs are public static fields, so other types can
 * write them, and Start resets them because static values outlive a scene reload.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerCar_Script : MonoBehaviour
{
		public WheelCollider FrontLeftWheel;
		public WheelCollider FrontRightWheel;
		public float[] GearRatio;
		public int CurrentGear;
		public float EngineTorque = 600f;
		public float MaxEngineRPM = 3000f;
		public float MinEngineRPM = 1000f;
		private float EngineRPM;
		public static Vector2 touchPosition;
		public int TotalTime;
		/// <summary>
		/// Seconds left on the clock, recomputed in OnGUI. It starts at 1 so the zero check in the
		/// first Update, which runs before any OnGUI, does not freeze time.
		/// </summary>
		int timeleft=1;
		public string textTime;
		public GUIText TimeGUI;
		float timmer, chanceLossInterval=3;
		public int totalchance=3;
	   /// <summary>
	   /// Starts at zero, so no chance can be lost in the first chanceLossInterval seconds. Update
	   /// adds the scaled Time.deltaTime, which does not grow while timeScale is 0.
	   /// </summary>
	   float timeSinceChanceLost;
		public GUIStyle TextStyle;
		/// <summary>
		/// Throttle for a single frame: Update multiplies the motor torque by it and then resets it
		/// to 0, so it must be written again every frame to keep driving.
		/// </summary>
		public static float VerticalAxis;
		public float HorizontalAxis;	
		// A list that holds of currently tracked touches
		public ArrayList trackers = new ArrayList();
		
		// A lookup table to find the tracker that tracks a finger given by ID
		public Hashtable trackerLookup = new Hashtable();
		bool Hitcollider;
		public bool wincollider;
		public bool ispause;
		public static bool GearInverter;
		public static bool BrakeInverter;
		public static bool isSteering;
		public static bool Racepadelpress;
				
		//Defining texture
		public Texture2D pauseButtontexture;
		public GUIStyle RestartButtontexture;
		public GUIStyle NextButtontexture;
		public GUIStyle ResumeButtontexture;
		public GUIStyle mainmenuButtontexture;
		public Texture2D gameovertexture; 
		public Texture2D levelcompletetexture;
		public Texture2D pausemenutexture;
		public Texture2D steeringtexture; 
		public Texture2D GearForwardtexture;
		public Texture2D GearReversetexture;
		public Texture2D RacepadelNormalTexture;
		public Texture2D RacepadelActiveTexture;
		public Texture2D Brakenormaltexture;
		public Texture2D Brakeactivetexture;
		public GUITexture TimeLabel; //declare as a public variable  
		public GUITexture chancetex;
		//Defining GUISkin
		public GUISkin skin;
		
		//Defining Rect's 
		public Rect RestartButtonrect;
		public Rect pauseButtontrect;  
		public Rect NextButtonrect;
		public Rect ResumeButtonrect;
		public Rect mainmenuButtonrect;
		public Rect chancerect;
		public Rect gameoverrect;
		public Rect levelcompleterect;
		public Rect pausemenurect;
		public static Rect Racepadelrect;
		public static Rect BrakePadelrect;
		public static Rect wheelPosition;
		public static Rect Gearpadelrect;
		
		public float maximumAngle = 360.0f;
		public float wheelSize = 256.0f;			//never change this value without changing the steering wheel texture to the appropriate resolution
		public Vector2 deltaPivot = Vector2.zero;	//if the image of the steering wheel is not exactly centered inside the file texture
		public float wheelFreeSpeed = 200.0f;		//the speed in degrees/second that the wheel turns freely after you let it go
		public float wheelAngle = 0.0f;
		public static Vector2 wheelCenter;
		/// <summary>
		/// Angle of the previous steering touch from the wheel's up direction, so each frame adds
		/// only the change since the last frame.
		/// </summary>
		public static float wheelTempAngle; 
		private int LevelNumber;

    public bool oneTime;
	public void Awake()
	{
		// Picks the time limit from the loaded scene's build index. Indices 1 to 10 have fixed
		// limits, and every other index, including 0, gets 150 seconds.
		LevelNumber = Application.loadedLevel;
		if (LevelNumber == 1) 
		{
			TotalTime = 15;
		}
		else if (LevelNumber == 2)
		{
			TotalTime = 23;
		} 
		else if (LevelNumber == 3)
		{
			TotalTime = 35;
		} 
		else if (LevelNumber == 4)
		{
			TotalTime = 40;
		} 
		else if (LevelNumber == 5)
		{
			TotalTime =55;
		} 
		else if (LevelNumber == 6)
		{
			TotalTime = 59;
		} 
		else if (LevelNumber == 7)
		{
			TotalTime = 59;
		} 
		else if (LevelNumber == 8)
		{
			TotalTime = 80;
		} 
		else if (LevelNumber == 9)
		{
			TotalTime = 110;
		} 
		else if (LevelNumber == 10)
		{
			TotalTime = 115;
		} 
		else
		{
			TotalTime = 150;
		}
	}
	public void  Start ()
    {
        oneTime = true;
		AdsManager.HideBanner();
		// Centre of mass in the body's local space, 1.2 up and 1 forward of its origin.
		rigidbody.centerOfMass =new  Vector3(0 ,1.2f,1);
		LevelNumber = Application.loadedLevel;
		GearInverter = true;
		VerticalAxis =0;
		HorizontalAxis =0;
		BrakeInverter = false;
		isSteering = false;
		Racepadelpress=false;
		wheelAngle=0;
		totalchance=3;
		
		TextStyle.fontSize = GetFontSize(18);
		TextStyle.fontStyle= FontStyle.Bold;
		TextStyle.normal.textColor= Color.yellow;
		
		chancetex.texture = Resources.Load ("Game Play/time_bg") as Texture2D;
		chancetex.pixelInset = new Rect(Screen.width*0.78f ,Screen.height*0.89f,Screen.width*0.2f,Screen.height*0.08f);
		
		
		TimeLabel.texture = Resources.Load ("Game Play/time_bg") as Texture2D;
		TimeLabel.pixelInset = new Rect(Screen.width*0.86f ,Screen.height*0.79f,Screen.width*0.12f,Screen.height*0.08f);
		
		RacepadelNormalTexture = Resources.Load("Game Play/race_n") as Texture2D;
		RacepadelActiveTexture = Resources.Load("Game Play/race_h") as Texture2D;
		
		Brakenormaltexture = Resources.Load("Game Play/break_n") as Texture2D;
		Brakeactivetexture = Resources.Load("Game Play/break_h") as Texture2D;
		
		GearForwardtexture = Resources.Load("Game Play/Gear_D_n") as Texture2D;
		GearReversetexture = Resources.Load("Game Play/Gear_R_n") as Texture2D;
		
		mainmenuButtontexture.normal.background = Resources.Load("Game Play/home_n") as Texture2D;
		mainmenuButtontexture.hover.background = Resources.Load("Game Play/home_h") as Texture2D;
		mainmenuButtontexture.active.background = Resources.Load("Game Play/home_h") as Texture2D;
		
		RestartButtontexture.normal.background = Resources.Load("Game Play/retry_n") as Texture2D;
		RestartButtontexture.hover.background = Resources.Load("Game Play/retry_h") as Texture2D;
		RestartButtontexture.active.background = Resources.Load("Game Play/retry_h") as Texture2D;
		
		NextButtontexture.normal.background = Resources.Load("Game Play/next_n") as Texture2D;
		NextButtontexture.hover.background = Resources.Load("Game Play/next_h") as Texture2D;
		NextButtontexture.active.background = Resources.Load("Game Play/next_h") as Texture2D;
		
		pauseButtontexture =  Resources.Load("Game Play/pasued") as Texture2D;
		ResumeButtontexture.normal.background = Resources.Load("Game Play/Resume_n") as Texture2D;
		ResumeButtontexture.hover.background = Resources.Load("Game Play/Resume_h") as Texture2D;
		ResumeButtontexture.active.background = Resources.Load("Game Play/Resume_h") as Texture2D;
		
		levelcompletetexture = Resources.Load("Game Play/LevelComplete") as Texture2D;
		gameovertexture = Resources.Load("Game Play/GameOver") as Texture2D;
		pausemenutexture = Resources.Load("Game Play/GamePaused") as Texture2D;
		steeringtexture = Resources.Load("Game Play/steering")as Texture2D;
		
		
		// Both sides use Screen.height, so the wheel stays square. wheelCenter flips y because
		// touch positions count up from the bottom while GUI rects count down from the top. On
		// 1280x720 the rect sits at (38.4, 475.2) with side 237.6, which gives a centre of (157.2,
		// 126.0).
		wheelPosition = new Rect(Screen.width*0.03f,Screen.height*0.66f,Screen.height*0.33f ,Screen.height*0.33f);
		wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);
		Racepadelrect=new Rect(Screen.width*0.85f ,Screen.height*0.77f,Screen.width*0.12f,Screen.height*0.2f);
		BrakePadelrect =new Rect(Screen.width*0.7f ,Screen.height*0.85f,Screen.width*0.12f,Screen.height*0.12f);
		Gearpadelrect=new Rect(Screen.width*0.75f ,Screen.height*0.4f,Screen.width*0.25f,Screen.height*0.25f);		
		RestartButtonrect = new Rect(Screen.width*0.4f ,Screen.height*0.55f,Screen.width*0.2f,Screen.height*0.2f);
		pauseButtontrect = new Rect(Screen.width*0.02f ,Screen.height*0.02f,Screen.height*0.12f,Screen.height*0.12f);
		ResumeButtonrect = new Rect(Screen.width*0.15f ,Screen.height*0.55f,Screen.width*0.2f,Screen.height*0.2f);
		NextButtonrect = new Rect(Screen.width*0.15f ,Screen.height*0.55f,Screen.width*0.2f,Screen.height*0.2f);
		mainmenuButtonrect=new Rect(Screen.width*0.65f ,Screen.height*0.55f,Screen.width*0.2f,Screen.height*0.2f);
		gameoverrect=new Rect(Screen.width*0.1f ,Screen.height*0.2f,Screen.width*0.8f,Screen.height*0.6f);
		levelcompleterect=new Rect(Screen.width*0.1f ,Screen.height*0.2f,Screen.width*0.8f,Screen.height*0.6f);
		pausemenurect=new Rect(Screen.width*0.1f ,Screen.height*0.2f,Screen.width*0.8f,Screen.height*0.6f);
	  
		//		applying downward force for the vehicle car
        rigidbody.AddForceAtPosition (Vector3.up* -30000, FrontRightWheel.transform.position);
		rigidbody.AddForceAtPosition (Vector3.up* -30000, FrontLeftWheel.transform.position);
	}

	public void  Update ()
	{
		timeSinceChanceLost+=Time.deltaTime;
		// Drag rises with speed: at 25 m/s the drag is 0.1.
		rigidbody.drag = rigidbody.velocity.magnitude/250;
		// Mean front-wheel rpm times the current ratio. For example, 500 rpm with a ratio of 4
		// gives 2000, so the pitch below is 2000 / 3000 + 1 ≈ 1.67, capped at 2.
		EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
		ShiftGears();
		audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1.0f;
		if(audio.pitch > 2.0f)
			audio.pitch = 2.0f;
		// With the default torque of 600 and a ratio of 4, VerticalAxis 1 gives 150 per front
		// wheel. The sign of VerticalAxis picks the direction.
		FrontLeftWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) *VerticalAxis;
		FrontRightWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) *VerticalAxis;
		// Steer angle is 6 × wheelAngle / 50. A wheel turned 100° steers the tyres 12°, and the
		// 360° limit gives 43.2°.
		FrontLeftWheel.steerAngle = 6 * HorizontalAxis;
		FrontRightWheel.steerAngle = 6 * HorizontalAxis;
		VerticalAxis =0;
		if(BrakeInverter)
		{
			float BrakeForce = 1000;
			FrontLeftWheel.brakeTorque = BrakeForce;
			FrontRightWheel.brakeTorque = BrakeForce;
		}
		else
		{
		FrontLeftWheel.brakeTorque =0;
		FrontRightWheel.brakeTorque =0;
		}
		// Escape, which is also the Android back key, toggles pause. Only pausing writes the pause
		// flag to PlayerPrefs.
		if( Input.GetKeyDown(KeyCode.Escape))
		{
			ispause=!ispause;
			if(ispause)
			{
				Time.timeScale = 0;
				PlayerPrefs.SetInt("pause",1);
			}
			else
			{
			Time.timeScale =1f;
			}
		}
		
		// timeleft comes from OnGUI. Exactly zero freezes time, and any other value sets the scale
		// to 1 here each frame, while OnGUI sets it to 0 again for its panels.
		if(timeleft==0)
			Time.timeScale =0;
		else
		Time.timeScale =1f;
		
		foreach(TouchTracker tracker in trackers){
			tracker.Clean();
		}
		

		// Each finger is matched to its tracker by fingerId. A missing or nulled entry starts a
		// new tracker, and a touch in its Ended phase is ended in the same frame.
		foreach( Touch touch in Input.touches ){
			// Lookup whether we are tracking this finger already
			TouchTracker tracker = trackerLookup[touch.fingerId] as TouchTracker;
			
			if( tracker != null ){
				// Update the tracker
				tracker.Update(touch);
			}
			else{
				// This is a brand new touch so we create a new tracker
				tracker = BeginTracking(touch);
			}
			
			if( touch.phase== TouchPhase.Ended )
			{
				EndTracking(tracker);
			}
		}
		
		// After every tracker was cleaned and the touches were applied, this collects trackers
		// whose isDirty is still false. They are ended in a second pass because changing an
		// ArrayList while enumerating it throws.
		ArrayList dirtyTrackers = new ArrayList();
		
		foreach( TouchTracker tracker in trackers ){
			if( !tracker.isDirty )
				dirtyTrackers.Add(tracker);
		}
				
		foreach( TouchTracker tracker in dirtyTrackers )
			EndTracking(tracker);
		
		// Vector2.Angle is unsigned (0 to 180), so the touch's side of the centre picks the sign.
		// Example: previous angle 30 and current 45, with the touch right of centre, adds 15; left
		// of centre it subtracts 15. Within 20 px of the centre the angle is left alone.
		if(isSteering ==true)
		{
			//get the angle between the touch position relative to the steering wheel and the steering wheel rest position.
			//this angle is relative only for this single touch event (it resets when you lift the finger).
			float tempAngle = Vector2.Angle(Vector2.up, touchPosition - wheelCenter);
			
			//saturate the wheel if the cursor gets close
			if (Vector2.Distance (touchPosition, wheelCenter) > 20.0f)
			{
				if(touchPosition.x > wheelCenter.x)
					wheelAngle += tempAngle - wheelTempAngle;
				else
					wheelAngle -= tempAngle - wheelTempAngle;
			}
			
			//keep the angle value between the minimum and maximum wheel angles so it doesn't carry on increasing
			if (wheelAngle > maximumAngle)
				wheelAngle = maximumAngle;
			else if (wheelAngle < -maximumAngle)
				wheelAngle = -maximumAngle;
			SetWheelRotation( wheelAngle);
			
			wheelTempAngle = tempAngle;
		}
		else if (!Mathf.Approximately(0.0f,wheelAngle))
		{
			//autocalculate what the angle value would have to decrease each frame to equal wheelFreeSpeed degrees in 1 second
			float autoSpeed = wheelFreeSpeed * Time.deltaTime;
			
			//if wheelAngle is closer to the center than one frame's step, just zero it, otherwise subtract autoSpeed from it
			if (Mathf.Abs(autoSpeed) > Mathf.Abs(wheelAngle))
				wheelAngle = 0;
			else
			{
				if (wheelAngle > 0)
					wheelAngle -= autoSpeed;
				else
					wheelAngle += autoSpeed;
				
			}
			SetWheelRotation(wheelAngle);
		}
	}
	
	public void  OnGUI ()
	{
		
		if(BrakeInverter == true)
		{
		GUI.DrawTexture(BrakePadelrect,Brakeactivetexture);
			
		}
		else
		{
		GUI.DrawTexture(BrakePadelrect,Brakenormaltexture);
			
		}
		
		if(Racepadelpress ==true)
		{
		GUI.DrawTexture(Racepadelrect,RacepadelActiveTexture);
		}
		else
		{
		GUI.DrawTexture(Racepadelrect,RacepadelNormalTexture);
		}
		
		if(GearInverter == true)
		{
		GUI.DrawTexture(Gearpadelrect,GearForwardtexture);
		}
		else
		{
		GUI.DrawTexture(Gearpadelrect,GearReversetexture);
		}
		
		// The cast truncates toward zero: TotalTime 15 after 14.3 s gives 0, shown as 00:00, and
		// 75 seconds formats as 01:15.
		timeleft = (int)(TotalTime - Time.timeSinceLevelLoad);
        int minutes = timeleft/60; //Divide the time left by sixty to get the minutes.
        int seconds = timeleft%60;//The remainder is the seconds.

       textTime = string.Format("{0:00}:{1:00}", minutes, seconds);
		GUI.Label(new Rect(Screen.width*0.88f ,Screen.height*0.137f,Screen.width*0.08f,Screen.height*0.1f),textTime,TextStyle);
		GUI.Label(new Rect(Screen.width*0.8f ,Screen.height*0.04f,Screen.width*0.12f,Screen.height*0.1f),"Chance " + totalchance,TextStyle);
		
		// RotateAroundPivot changes GUI.matrix. Restoring the saved matrix keeps the pause button
		// and panels drawn after the wheel unrotated.
		Matrix4x4 matrixBackup = GUI.matrix;
		
		//rotate around the center of each wheel image instead of the corner.
		GUIUtility.RotateAroundPivot(wheelAngle, wheelPosition.center + deltaPivot);
		GUI.DrawTexture( wheelPosition, steeringtexture);
	
		GUI.matrix = matrixBackup;
		
	    if (GUI.Button(pauseButtontrect,  pauseButtontexture,skin.customStyles[0]))
		{
			ispause =true;
			Time.timeScale = 0;
			PlayerPrefs.SetInt("pause",1);
		}
		
		if(ispause)
		{
		
		Time.timeScale = 0;
		GUI.DrawTexture(pausemenurect, pausemenutexture);
		if (GUI.Button(ResumeButtonrect, "",ResumeButtontexture))
			{
				ispause =false;
				Time.timeScale =1f;
			}
		if (GUI.Button(RestartButtonrect, "",RestartButtontexture))
			{
				ispause =false;
				Application.LoadLevel (Application.loadedLevel); 
				timeleft = (int)(timeleft + timmer);
				Time.timeScale =1f;
			}
		if (GUI.Button(mainmenuButtonrect, "",mainmenuButtontexture))
			{
				Application.LoadLevel (0); 
			}
		}
		// Game over when a crash used up the chances or the clock ran out. oneTime, reset in
		// Start, limits the interstitial ad to one per scene load.
		if(Hitcollider || timeleft<=0)
		{
            if (oneTime)
            {
                AdsManager.ShowHeyzapInterstitial();
                oneTime = false;
            }
			 Time.timeScale = 0;
			 GUI.DrawTexture(gameoverrect,gameovertexture);
			if (GUI.Button(new Rect(Screen.width*0.55f ,Screen.height*0.55f,Screen.width*0.2f,Screen.height*0.2f), "",mainmenuButtontexture))
				{
					Application.LoadLevel (0);
				}
			if (GUI.Button(new Rect(Screen.width*0.25f ,Screen.height*0.55f,Screen.width*0.2f,Screen.height*0.2f), "",RestartButtontexture))
				{
					ispause =false;
					Time.timeScale =1f;
					timeleft = (int)(timeleft + timmer);
					Application.LoadLevel (Application.loadedLevel);
				}
		}
		
		
		// Runs on every GUI call while won. Unlocking happens only when this level equals the
		// stored UnlockedLevels (0 if unset), so it runs once: 3 becomes 4, and the next call sees
		// 3 ≠ 4.
		if(wincollider)
		{
			if(LevelNumber == PlayerPrefs.GetInt("UnlockedLevels"))
			{
				PlayerPrefs.SetInt("UnlockedLevels", PlayerPrefs.GetInt("UnlockedLevels") + 1);
				PlayerPrefs.Save();
			}
			Time.timeScale =0;
			GUI.DrawTexture(levelcompleterect,levelcompletetexture) ;
			
				if (GUI.Button(NextButtonrect, "",NextButtontexture)) 
				{
					Application.LoadLevel(Application.loadedLevel +1) ; 
				}
				if (GUI.Button(RestartButtonrect, "",RestartButtontexture)) 
				{
					ispause =false;
					Application.LoadLevel (Application.loadedLevel);
					Time.timeScale =1f;
				}
				if (GUI.Button(mainmenuButtonrect, "",mainmenuButtontexture)) 
				{
					Application.LoadLevel (0) ; 
				}
		}
	}
	 
	public void  OnCollisionEnter (Collision collision)
	{
		foreach (ContactPoint contact in collision.contacts) {
			if (contact.otherCollider.name.Equals("pillar") || contact.otherCollider.name.Equals("innerwall")||contact.otherCollider.name.Equals("OuterBoundry"))
			{
				// A chance is lost at most once every chanceLossInterval (3) seconds.
				// timeSinceChanceLost counts scaled time since the last lost chance, so one crash
				// with many contacts costs one chance.
				if(totalchance > 0 && timeSinceChanceLost >= chanceLossInterval){
					totalchance--;
					timeSinceChanceLost = 0f;
				}
		    }
			// These checks run for every contact, not only obstacle ones. Running out of chances
			// or time takes precedence over the win collider, and wincollider is set only once.
			if (totalchance <= 0 || timeleft <= 0)
				{
					Hitcollider = true;
					Time.timeScale =0;
				}
			else if (!wincollider && contact.otherCollider.name.Equals("wincollider"))
				{
					wincollider = true;
					Time.timeScale =0;
					AdsManager.ShowHeyzapInterstitial();
				}
		}
	}
	
	/// <summary>
	/// Integer division of the smaller screen side: on 1920x1080, 1080 / 18 = 60.
	/// </summary>
	public int GetFontSize(int size)
	{
		return Mathf.Min(Screen.width, Screen.height) / size;
	}
	
	
	/// <summary>
	/// At MaxEngineRPM it takes the lowest-index gear that puts front-left rpm below the maximum.
	/// At MinEngineRPM it takes the highest-index gear that keeps it above the minimum. With no
	/// match the gear stays. Example with ratios {4, 2, 1}: 900 wheel rpm in gear 0 gives 3600, and
	/// gear 1 gives 1800, so gear 1 is chosen. 400 rpm in gear 1 gives 800, gears 2 and 1 fail, and
	/// gear 0 gives 1600, so gear 0 is chosen.
	/// </summary>
	public void  ShiftGears ()
	{
		int AppropriateGear;
		if(EngineRPM >= MaxEngineRPM)
		{
			AppropriateGear = CurrentGear;
			for(int i = 0; i < GearRatio.Length; i ++)
			{
				if(FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM)
				{ 
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
		
		if(EngineRPM <= MinEngineRPM)
		{
			AppropriateGear = CurrentGear;
			
			for(int j = GearRatio.Length-1; j >= 0; j --)
			{
				if(FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM)
				{
						AppropriateGear = j;
						break;
				}	
			}
			
			CurrentGear = AppropriateGear; 
		}
	}
	
	// Moves the wheel with specific angle
	public void  SetWheelRotation ( float WheelAngle  )
	{
		HorizontalAxis =  WheelAngle /50;
	}

	public float GetAngle ()
	{
		return wheelAngle / maximumAngle;
	}
    public TouchTracker BeginTracking (Touch touch)
	{
		TouchTracker tracker = new TouchTracker(touch);
		trackers.Add(tracker);
		trackerLookup[touch.fingerId] = tracker;
		
		return tracker;
	}

	public void  EndTracking (TouchTracker tracker)
	{
		tracker.End();
		
		trackers.Remove(tracker);
		// The key is set to null rather than removed. Update's lookup treats null like a missing
		// key and starts a fresh tracker.
		trackerLookup[tracker.fingerId] = null;
    }
}
