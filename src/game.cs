/*
 * Runs a level: it counts down timeLeft, shows it as mm:ss, and clears the level once the parking
 * flags set by the parking scripts are true. The car, the cargo and the countdown report failures
 * here. Each failure stops the countdown, sets gameover on the game, the car and the camera, and
 * swaps windows. Both failure and clear arm a delay; after timerDelay seconds scene 0 is loaded,
 * either to retry or after unlocking the next stage. Pause toggles Time.timeScale.
 */
using UnityEngine;

[System.Serializable]
public class game : MonoBehaviour
{
	
	/// <summary>
	/// Chooses what happens when the delay runs out; restartLevel is checked first.
	/// </summary>
	private bool restartLevel;
	private bool nextLevel;
	
	/// <summary>
	/// setTimer arms the delay, and timer counts the seconds that have passed since then.
	/// </summary>
	private bool setTimer;
	private float timer;
	
	public float timerDelay;
	
	/// <summary>
	/// Turned off by every end state, so OutOfTime fires only once.
	/// </summary>
	private bool runTimer = true;
	public float timeLeft;
	private int min, sec;
	
	// GUI //
	
	public GUISkin skin;
	
	/// <summary>
	/// Pick the failure message in OnGUIs, where crashed takes priority over outOfTime, and
	/// outOfTime over cargoLost.
	/// </summary>
	private bool outOfTime, crashed, cargoLost;
	
	// Car & Trailer //
	
	private GameObject trailerObject;
	private GameObject carObject;
	[HideInInspector]public bool carParked;
	[HideInInspector]public bool trailerParked;
	
	private Car car;
	/// <summary>
	/// When true, clearing needs both the car and the trailer parked.
	/// </summary>
	private bool isTrailer;
	
	[HideInInspector]public bool connected;
	
	private bool help;
	
	public bool gameover;
	
	public MouseOrbit camscript;
	
	public AudioSource buttonclicksound;
	
	public bool showads;
	
	/// <summary>
	/// Seconds for which the help label is shown at the start.
	/// </summary>
	public float instructionsCountdown = 3.0f;
	
	public GenericWindow tryAgain;
	public GenericWindow gameScreen;
	public GenericWindow endScreen;
	
	public UnityEngine.UI.Text timerText;

	private float originalWidth = 2048;  // define here the original resolution
	private float originalHeight = 1536; // you used to create the GUI contents 
	
	public GUIStyle pausebutton;
	public GUIStyle playagainbutton;
	public GUIStyle homebutton;
	public GUIStyle moregamesbutton;
	
	public bool ispaused;
	
	public int x1;
	public int y1;
	public int x2;
	public int y2;
	public int x3;
	public int y3;
	public int x4;
	public int y4;
	
	private Vector3 scale;
	
	void Awake () {
		Application.targetFrameRate = 60;
	}
	
	void Start (){
		if(Application.loadedLevel != 0){
			// Trailer levels are detected only outside scene 0.
			if(GameObject.FindGameObjectWithTag("trailer")) isTrailer = true;
		}
		
		ispaused = false;
		gameover = false;
		showads = false;
		
		PlayerPrefs.SetInt("cacheAds", 1);
		
		// The end-state methods rely on this Car and throw if none is found.
		car = (Car)FindObjectOfType(typeof(Car));
	}
	
	public void rateIt(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cranegame");
	}
	
	public void showAds(){
		PlayerPrefs.SetInt("showAds", 1);
	}
	
	void Update() {
		// Uses min and sec from the previous frame, because they are recomputed only below.
		timerText.text = FormatTime ();
		// Instructions //
		
		if(ispaused == false){
			instructionsCountdown -= Time.deltaTime;
			
			// For example, 125.7 seconds left gives min 2 and sec 5, shown as "02:05".
			min = (int)(timeLeft / 60);
			sec = (int)(timeLeft % 60);
			
			// Timer //
			
			if(runTimer == true){
				if(timeLeft <= 0){
					timeLeft = 0;
					OutOfTime();
				}
				else{
					timeLeft -= 1*Time.deltaTime;
				}			
			}
			
			// Wait //
			
			if(setTimer == true){
				// With timerDelay 2, the scene changes about two seconds after the end state.
				if(timer >= timerDelay){
					timer = 0;
					
					if(restartLevel == true)
					RestartLevel();
					else if(nextLevel == true)
					LoadNewLevel();
				}else{
					timer += 1*Time.deltaTime;
				}
			}
			
			// Checked every frame; NextLevel ignores the calls after the first.
			if(isTrailer){
				if(carParked && trailerParked){
					NextLevel();
				}
			}else{
				if(carParked){
					NextLevel();
				}
			}
		}
	}
	
	/// <summary>
	/// Also calls car.OutOfTime so the car loses drive.
	/// </summary>
	public void OutOfTime (){
		if(showads == false){
			showAds();
			showads = true;
		}
		
		outOfTime = true;
		
		setTimer = true;
		restartLevel = true;
		
		runTimer = false;
		
		car.gameover = true;
		camscript.gameover = true;
		
		gameover = true;
		
		car.OutOfTime();
		
		tryAgain.render(true);
		gameScreen.render(false);
	}
	
	/// <summary>
	/// Has no guard, so repeated cargo hits rerun it, but the end result stays the same.
	/// </summary>
	public void CargoLost (){
		if(showads == false){
			showAds();
			showads = true;
		}
		
		car.gameover = true;
		camscript.gameover = true;
		
		gameover = true;
		
		cargoLost = true;
		setTimer = true;
		restartLevel = true;
		
		runTimer = false;
		
		tryAgain.render(true);
		gameScreen.render(false);
	}
	
	public void Crashed (){
		// The crash sound plays only when the "sound" preference is 1.
		if(PlayerPrefs.GetInt("sound") == 1){
			GetComponent<AudioSource>().Play();
		}
		if(showads == false){
			showAds();
			showads = true;
		}
		
		crashed = true;
		
		setTimer = true;
		restartLevel = true;
		
		runTimer = false;
		
		car.gameover = true;
		camscript.gameover = true;

		gameover = true;
		
		tryAgain.render(true);
		gameScreen.render(false);
	}
	
	/// <summary>
	/// Does not set gameover. car.Clear keeps the vehicle braked and swaps to the end screen. After a
	/// failure, or once the level is cleared, it does nothing.
	/// </summary>
	public void NextLevel () {
		if(gameover || nextLevel) return;
		nextLevel = true;
		
		// With nextLevel set, the delay leads to LoadNewLevel instead of a restart.
		setTimer = true;
		runTimer = false;
		
		if(showads == false){
			showAds();
			showads = true;
		}
		
		car.Clear();
	}
	
	public void RestartLevel () 
	{	
		Retry();
	}
	
	/// <summary>
	/// Example: in scene 2 of 5, Stageenables rises to 3 if it was lower. Either way scene 0 is
	/// loaded, and the menu is told to skip and, when a next scene exists, to advance.
	/// </summary>
	public void LoadNewLevel () 
	{
		int levelCount = Application.levelCount;
		int currentLevel = Application.loadedLevel;
		
		if(currentLevel + 1 < levelCount)
		{
			if((currentLevel + 1) > PlayerPrefs.GetInt("Stageenables"))
				PlayerPrefs.SetInt("Stageenables", (currentLevel + 1));

			MainMenu.instance.skip(true);
			MainMenu.instance.nextLevel();
			Application.LoadLevel(0);
		}
		else
		{
			MainMenu.instance.skip(true);
			Application.LoadLevel(0);
		}
	}

	
	/// <summary>
	/// Draws the IMGUI layout in 2048x1536 coordinates scaled to the screen. Rectangles are given
	/// as offsets from that size.
	/// </summary>
	void OnGUIs()
	{
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // this in the vert scale        
		scale.z = 1;
		
		var sVMat = GUI.matrix; // save current matrix
		
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		GUI.skin = skin;
		
		// Gameover //

		if(gameover == false){	
			// Time Left //
			GUI.Label(new Rect(0,0,0,0),FormatTime (),"time");
			
			// Show Car Parking Space //			
			if(carParked == false)
				GUI.Label(new Rect(originalWidth - 288.0f,originalHeight - 1766.4f,275.2f,124.8f),"","cnpark");
			else
				GUI.Label(new Rect(originalWidth - 288.0f,originalHeight - 1766.4f,275.2f,124.8f),"","cpark");			
			
			// Show Trailer Parking Space //
			if(isTrailer == true){
				if(connected == true){
					if(trailerParked == false)
					GUI.Label(new Rect(originalWidth - 403.2f,originalHeight - 1483.2f,396.8f,182.4f),"","tnpark");
					else
					GUI.Label(new Rect(originalWidth - 403.2f,originalHeight - 1483.2f,396.8f,182.4f),"","tpark");
				}else{
					if(trailerParked == false)
					GUI.Label(new Rect(originalWidth - 403.2f,originalHeight - 1483.2f,396.8f,182.4f),"","tnpark");
					else
					GUI.Label(new Rect(originalWidth - 403.2f,originalHeight - 1483.2f,396.8f,182.4f),"","tpark");
				}
			}
			
			// Pause //
			
			if(GUI.Button(new Rect(32.0f,32.0f,240.0f,240.0f),"", pausebutton)){
				// Time.timeScale 0 freezes physics and makes Time.deltaTime 0; 1 restores them.
				if(ispaused){
					ispaused = false;
					camscript.ispaused = false;
					Time.timeScale = 1.0f;
				}else{
					ispaused = true;
					camscript.ispaused = true;
					Time.timeScale = 0.0f;
				}
			}
			
			// Instructions //
			
			if(ispaused || instructionsCountdown > 0){
				GUI.Label(new Rect(originalWidth - 1753.6f,originalHeight - 1308.8f,1459.2f,905.6f),"","help");
			}
			
			if(ispaused){
				if(GUI.Button(new Rect(originalWidth - 1216.0f, originalHeight - 320.0f,332.8f,288), "", homebutton)){
					if(PlayerPrefs.GetInt("sound") == 1){
						buttonclicksound.Play();
					}
					
					Time.timeScale = 1.0f;
					MainMenu.instance.skip(false);
					Application.LoadLevel(0);
				}
			}
		}
		
		// Conditions //
		
		if(crashed == true){
			GUI.Label(new Rect(originalWidth - 1440.0f,originalHeight - 1411.2f,800,294.4f), "","crashed");
		}else if(outOfTime == true){
			GUI.Label(new Rect(originalWidth - 1587.2f,originalHeight - 1382.4f,1120,268.8f),"","outoftime");
		}else if(cargoLost == true){
			GUI.Label(new Rect(originalWidth - 1555.2f,originalHeight - 1366.4f,1017.6f,275.2f),"","cargolost");
		}
		
		if(nextLevel == true)
			GUI.Label(new Rect(originalWidth - 1344.0f,originalHeight - 896.0f, 742.4f,185.6f),"","clear");
		
		// Only failures show the retry, home and ads buttons; a cleared level only shows its
		// label.
		if(crashed == true || cargoLost == true || outOfTime == true){
			//Buttons //					
			if(GUI.Button(new Rect(originalWidth - 1472.0f,originalHeight - 672.0f,864.0f,320.0f),"",moregamesbutton)){
				if(PlayerPrefs.GetInt("sound") == 1){
					buttonclicksound.Play();
				}
				
				showAds();
			}
			
			if(GUI.Button(new Rect(originalWidth - 1478.4f,originalHeight - 995.2f,864.0f,320.0f),"", playagainbutton)){
				if(PlayerPrefs.GetInt("sound") == 1){
					buttonclicksound.Play();
				}
				
				MainMenu.instance.skip(true);
				Application.LoadLevel(0);
			}
			
			if(GUI.Button(new Rect(originalWidth - 1216.0f, originalHeight - 320.0f,332.8f,288), "", homebutton)){
				if(PlayerPrefs.GetInt("sound") == 1){
					buttonclicksound.Play();
				}
				
				MainMenu.instance.skip(false);
				Application.LoadLevel(0);
			}			
		}
		
		GUI.matrix = sVMat;
	}
	
	/// <summary>
	/// Reloads scene 0 with skip(true), as the delay restart does.
	/// </summary>
	public void Retry () {
		MainMenu.instance.skip(true);
		Application.LoadLevel(0);
	}
	
	public void Home () {
		Time.timeScale = 1.0f;
		MainMenu.instance.skip(false);
		Application.LoadLevel(0);
	}
	
	/// <summary>
	/// Unlike the GUI pause button, this also calls setCameraPause, but only when pausing.
	/// </summary>
	public void Pause () {
		if(ispaused){
			ispaused = false;
			camscript.ispaused = false;
			Time.timeScale = 1.0f;
		}else{
			ispaused = true;
			camscript.ispaused = true;
			Time.timeScale = 0.0f;
			MainMenu.instance.setCameraPause();
		}
	}
	
	/// <summary>
	/// Pads each part to two digits. For example, min 7 and sec 3 give "07:03", and 100 minutes or
	/// more print three digits.
	/// </summary>
	public string FormatTime ()
	{
		string formattedTime = "";
		
		// Add the leading zero for minutes 0-9 //
		if (min < 10)
			formattedTime += "0" + min.ToString () + ":";
		else
			formattedTime += min.ToString () + ":";
		
		// Add the leading zero for seconds 0-9 //
		if (sec < 10)
			formattedTime += "0" + sec.ToString ();
		else
			formattedTime += sec.ToString ();
		
		return formattedTime; // value of timer, countdown format 00:00
	}
}
