/*
 * Drives a four-wheel vehicle from on-screen buttons and the space key on each physics step, and
 * steers the front wheels either by rate-limited button steering or from a steering-wheel control,
 * chosen by a menu setting. A crash is detected when any wheel's ground contact or the body's
 * collision touches an obstacle-tagged object. Crashes and lost cargo are reported to the game
 * script, which in turn calls back OutOfTime and Clear. Any of these end flags cuts drive torque,
 * and the clear flag also holds the brakes on.
 */
using UnityEngine;

[System.Serializable]
public class Car : MonoBehaviour
{
	
	// Wheel Stuff //
	
	public WheelCollider frontRight;
	public WheelCollider frontLeft;
	public WheelCollider backRight;
	public WheelCollider backLeft;

	/// <summary>
	/// Steering limit in degrees to either side, so button steering keeps wheelAngle between
	/// -maxAngle and +maxAngle.
	/// </summary>
	public float maxAngle;
	public float maxTorque;
	/// <summary>
	/// Applied to all four wheels at once while braking; all four are released to zero otherwise.
	/// </summary>
	public int brakeTorque;
	
	[HideInInspector]
	public float wheelAngle;
	/// <summary>
	/// Degrees per second added or removed while a steer button is held, scaled by Time.deltaTime.
	/// </summary>
	public float turnSpeed;
	
	[HideInInspector]
	public bool lostObj;
	
	[HideInInspector]
	public bool crashed;
	
	[HideInInspector]
	public bool outOfTime;
	
	[HideInInspector]
	public bool clear;
	
	// Touch Controls //
	
	[HideInInspector]
	public game gameScript;
	
	public bool showhookbutton;
	/// <summary>
	/// Rebuilt from the UI buttons on every FixedUpdate, so they reflect the current step only.
	/// </summary>
	public bool leftpressed;
	public bool rightpressed;
	public bool forwardpressed;
	public bool backwarkpressed;
	
	/// <summary>
	/// Button slots 0 to 3 map to left, right, forward and backward; slots past index 3 are
	/// ignored.
	/// </summary>
	public UIButtonControl buttons;
	public SteeringWheel steeringWheel;
	
    /// <summary>
    /// throttle takes only -1, 0 or 1 and scales maxTorque.
    /// </summary>
    private int i, throttle;

	public float originalWidth = 320;  // define here the original resolution
	public float originalHeight = 480; // you used to create the GUI contents 
	private Vector3 scale;
	
	public GUIStyle Hookbutton;
	
	public bool gameover;
	
	public int x1;
	public int y1;
	public int x2;
	public int y2;
	public int x3;
	public int y3;
	public int x4;
	public int y4;
	public int x5;
	public int y5;
	public int x6;
	public int y6;
	
	
	void  Start (){
		// Moves the rigidbody's centre of mass slightly below its origin, which makes the body
		// harder to roll over.
		GetComponent<Rigidbody>().centerOfMass = new Vector3 (0, -0.05f, 0);
		// Needs an object tagged "game" that carries a game component; without one this throws.
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
		
		// Show Hook Button in every level but the first //
		if(Application.loadedLevel != 0){
			showhookbutton = true;
		}else{
			showhookbutton = false;
		}
		
		gameover = false;
	}
	
	void FixedUpdate () 
	{
		leftpressed = false;
		rightpressed = false;
		forwardpressed = false;
		backwarkpressed = false;	
		
		for (i = 0; i < buttons.buttonsUI.Length; i++)
		{
			if (buttons.buttonsUI[i].state > 0)
			{
				if (i == 0)
					leftpressed = true;
				if (i == 1)
					rightpressed = true;
				if (i == 2)
					forwardpressed = true;
				if (i == 3)
					backwarkpressed = true;
			}
		}
		
		int direction = 0;
		
		throttle = 0;
		
		//Keyboard/Buttons (Android) Control
		if(rightpressed)
			direction = 1;
		else if(leftpressed)
			direction = -1;
		
		if(backwarkpressed)
			throttle = -1;
		else if(forwardpressed)
			throttle = 1;
		
		//Car Movement
		if(Input.GetKey(KeyCode.Space) || clear){
			backLeft.brakeTorque = brakeTorque;
			backRight.brakeTorque = brakeTorque;
			frontLeft.brakeTorque = brakeTorque;
			frontRight.brakeTorque = brakeTorque;
			
			backLeft.motorTorque = 0;
			backRight.motorTorque = 0;
			frontLeft.motorTorque = 0;
			frontRight.motorTorque = 0;
		}else{
			backRight.brakeTorque = 0;
			backLeft.brakeTorque = 0;
			frontRight.brakeTorque = 0;
			frontLeft.brakeTorque = 0;
			
			// Any end state cuts the drive. A throttle of -1 reverses the torque.
			if((forwardpressed || backwarkpressed) && (crashed == false && lostObj == false && outOfTime == false && clear == false))
			{
				backRight.motorTorque = maxTorque * throttle;
				backLeft.motorTorque = maxTorque * throttle;
				frontRight.motorTorque = maxTorque * throttle;
				frontLeft.motorTorque = maxTorque * throttle;
			}else{
				backRight.motorTorque = 0;
				backLeft.motorTorque = 0;
				frontLeft.motorTorque = 0;
				frontRight.motorTorque = 0;
			}				
		}
		
		// In button mode, with turnSpeed 60 and a 0.02 s step, each step held moves the wheels 1.2
		// degrees toward the limit.
		if(MainMenu.instance.toggleSteering){
			if(leftpressed || rightpressed){
				if(direction < 0)
				{
					if(wheelAngle <= -maxAngle)
					{
						wheelAngle = -maxAngle;
					}
					else
						wheelAngle -= turnSpeed * Time.deltaTime;
				}
				if(direction > 0)
				{
					if(wheelAngle >= maxAngle)
					{
						wheelAngle = maxAngle;
					}
					else
						wheelAngle += turnSpeed * Time.deltaTime;			
				}
			}
		}else{
			// Maps spinAmount linearly onto the steering range. For example, with maxAngle 30, 0
			// gives -30, 0.5 gives 0 and 0.75 gives 15.
			wheelAngle = steeringWheel.spinAmount * maxAngle * 2 - maxAngle;
		}
		
		frontRight.steerAngle = wheelAngle;
		frontLeft.steerAngle = wheelAngle;
		
		if(gameover == false){
		}		
		
		// Checks each wheel's ground contact against the same obstacle tags as OnCollisionEnter,
		// so the two lists must be kept alike. The crashed check makes the game get notified only
		// once.
		WheelHit wHit = new WheelHit();
		string tag = null;
		
		//backLeft
		if(backLeft.GetGroundHit(out wHit))
		{
			tag = wHit.collider.tag;
			if(tag == "cone" || tag == "baricade" || tag == "fence" || tag == "pole" || tag == "wall" || tag == "block" || tag == "pipe" || tag == "Water"){
			if(crashed == false)	
				Crashed();
			}
		}
		
		//backRight
		if(backRight.GetGroundHit(out wHit))
		{
			tag = wHit.collider.tag;
			if(tag == "cone" || tag == "baricade" || tag == "fence" || tag == "pole" || tag == "wall" || tag == "block" || tag == "pipe" || tag == "Water"){
			if(crashed == false)	
				Crashed();
			}
		}
		
		//frontLeft
		if(frontLeft.GetGroundHit(out wHit))
		{
			tag = wHit.collider.tag;
			if(tag == "cone" || tag == "baricade" || tag == "fence" || tag == "pole" || tag == "wall" || tag == "block" || tag == "pipe" || tag == "Water"){
			if(crashed == false)	
				Crashed();
			}
		}
		
		//frontRight
		if(frontRight.GetGroundHit(out wHit))
		{
			tag = wHit.collider.tag;
			if(tag == "cone" || tag == "baricade" || tag == "fence" || tag == "pole" || tag == "wall" || tag == "block" || tag == "pipe" || tag == "Water"){
			if(crashed == false)	
				Crashed();
			}
		}
	}
	
	void Update () {
		if(gameover == false){
		}
	}
	
	void OnGUI()
	{
		// Ratio of the current screen to the 320x480 layout size. The saved matrix is restored
		// before the method ends.
		scale.x = Screen.width / originalWidth; // calculate hor scale
		scale.y = Screen.height / originalHeight; // this in the vert scale
		scale.z = 1;
		
		var svMat = GUI.matrix; // save current matrix
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		//scale defined in OnGUI (not Update)
		
		GUI.matrix = svMat;
	}
	
	/// <summary>
	/// Covers hits on the car body itself, which the wheel ground checks do not see.
	/// </summary>
	void OnCollisionEnter (Collision col)
	{
		string tag = col.gameObject.tag;
		if(tag == "cone" || tag == "baricade" || tag == "fence" || tag == "pole" || tag == "wall" || tag == "block" || tag == "pipe" || tag == "Water"){
					if(crashed == false){
						Crashed();
					}			
		}
	}
	
	/// <summary>
	/// The game script reacts by stopping the timer, marking gameover and showing the try-again
	/// window.
	/// </summary>
	public void Crashed (){
		crashed = true;
		gameScript.Crashed();
	}
	
	/// <summary>
	/// Called by Cargo. It has no guard, so every cargo collision reports to the game again.
	/// </summary>
	public void LostObject (){
		lostObj = true;
		gameScript.CargoLost();
	}
	
	/// <summary>
	/// Called back from game.OutOfTime. Setting the flag is enough to cut motor torque on the next
	/// step.
	/// </summary>
	public void OutOfTime (){
		outOfTime = true;
	}
	
	/// <summary>
	/// Called from game.NextLevel. It brakes the car through the clear flag and swaps the game
	/// screen for the end screen.
	/// </summary>
	public void Clear (){
		clear = true;
		
		gameScript.gameScreen.render(false);
		gameScript.endScreen.render(true);		
	}
}
