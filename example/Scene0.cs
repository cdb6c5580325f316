// The engine's part of loading scene 0: engine scenes are not written, so the scene is built in code under an
// inactive root, with the fields that the inspector would set, then the root is activated. Clips, sprites and
// textures are blank placeholders.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds scene 0 and keeps handles on the parts the host drives and prints, so Program reaches
/// them without searching.
/// </summary>
public class Scene0
{
	/// <summary>The scene built last, by the start or by a reload.</summary>
	public static Scene0 Current;

	public MainMenu menu;
	public game game;
	public Car car;
	public Rigidbody body;
	public Transform[] starts;
	public Button playButton, level1Button, level2Button, pauseButton, homeButton, retryButton;
	public UIButton[] buttons;
	public SteeringWheel wheel;
	public PlaySFX sfx;
	public PlayMusic music;
	/// <summary>
	/// Parent of every object that Make creates without a parent of its own.
	/// </summary>
	Transform root;

	public static Scene0 Build()
	{
		// Current is set before anything is built, so a scene rebuilt by the level loader is the
		// one Program picks up.
		var scene = Current = new Scene0();
		var rootObject = new GameObject("Scene 0");
		// Engine.Wake skips objects that are not active in the hierarchy. No Awake or OnEnable
		// runs until every field below is set and the root is switched on.
		rootObject.SetActive(false);
		scene.root = rootObject.transform;
		scene.Populate();
		rootObject.SetActive(true);
		return scene;
	}

	/// <summary>Runs frames of a tenth of a second for a time.</summary>
	public static void Run(float seconds)
	{
		// Frames of 0.1 s are counted up to the given time, rounding up: 0.3 s gives 3 frames, 2 s
		// gives 20, and 0.25 s gives 3. The 0.001 margin keeps rounding in the float sum from
		// adding an extra frame.
		for (float t = 0; t < seconds - 0.001f; t += 0.1f)
			Engine.Frame(0.1f);
	}

	/// <summary>A click on a UI Button, as the event system submits it.</summary>
	public static void Click(Button button) =>
		ExecuteEvents.Execute(button.gameObject, new BaseEventData(EventSystem.current), ExecuteEvents.submitHandler);

	/// <summary>
	/// A length of 1 s. AudioSource.Advance stops a non-looping source after 1 s of play, and
	/// PlayClipAtPoint destroys its object after 1 s.
	/// </summary>
	public static AudioClip Clip(string name) => new AudioClip { name = name, length = 1 };

	/// <summary>
	/// A 1×1 texture wrapped as a sprite pivoted at its centre.
	/// </summary>
	public static Sprite Blank() => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));

	/// <summary>
	/// Positions are local to the parent, so the Forward button at (900, 100, 0) under
	/// UIButtonControl at the origin has that world position too. The tag defaults to Untagged.
	/// </summary>
	GameObject Make(string name, Transform parent, Vector3 position, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.SetParent(parent ?? root);
		go.transform.localPosition = position;
		return go;
	}

	GenericWindow Window(string name, bool renderOnStart)
	{
		// Every window sits at the origin directly under the root.
		var window = Make(name, null, Vector3.zero).AddComponent<GenericWindow>();
		window.renderOnStart = renderOnStart;
		return window;
	}

	Button ButtonIn(GenericWindow window, string name, UnityAction click)
	{
		var button = Make(name, window.transform, Vector3.zero).AddComponent<Button>();
		// A null click adds no listener. The Clear button does nothing, and LevelButton adds its
		// own listener.
		if (click != null)
			button.onClick.AddListener(click);
		return button;
	}

	/// <summary>
	/// The PlayLevel component holds the level number, and its play method becomes the button's
	/// listener. The Button goes back through out so Program can click it.
	/// </summary>
	PlayLevel LevelButton(GenericWindow window, int level, out Button button)
	{
		button = ButtonIn(window, "Level" + level, null);
		var playLevel = button.gameObject.AddComponent<PlayLevel>();
		playLevel.level = level;
		button.onClick.AddListener(playLevel.play);
		return playLevel;
	}

	void Populate()
	{
		// The MainCamera tag is what Camera.main looks for. MouseOrbit is added to this object
		// further down.
		var mainCamera = Make("Main Camera", null, new Vector3(0, 10, -10), "MainCamera");
		mainCamera.AddComponent<Camera>();
		// The UI camera is placed far from the world. The steering wheel is its child, at world
		// (-5, 98, 1).
		var uiCamera = Make("UI Camera", null, new Vector3(0, 100, 0)).AddComponent<Camera>();
		wheel = Make("SteeringWheel", uiCamera.transform, new Vector3(-5, -2, 1)).AddComponent<SteeringWheel>();
		Make("Rim", wheel.transform, Vector3.zero);

		// The windows come before the menu, so that they start first and the menu's Start has the last word.
		GenericWindow startMenu = Window("StartMenu", true), levelSelect = Window("LevelSelect", false), gameScreen = Window("GameScreen", false);
		// TryAgain and EndScreen are handed to game further down, not to the menu.
		GenericWindow tryAgain = Window("TryAgain", false), endScreen = Window("EndScreen", false);
		menu = Make("MainMenu", null, Vector3.zero).AddComponent<MainMenu>();
		menu.gameObject.AddComponent<AudioSource>().clip = Clip("menu");
		menu.camera = mainCamera.transform;
		menu.wheel = wheel.transform;
		(menu.startMenu, menu.levelSelect, menu.gameScreen) = (startMenu, levelSelect, gameScreen);
		playButton = ButtonIn(menu.startMenu, "Play", menu.GameStart);
		LevelButton(menu.levelSelect, 1, out level1Button);
		LevelButton(menu.levelSelect, 2, out level2Button);
		menu.locks = Make("Locks", menu.levelSelect.transform, Vector3.zero).transform;
		for (int i = 1; i <= 2; i++)
			Make("Lock" + i, menu.locks, Vector3.zero).AddComponent<Image>().sprite = Blank();
		menu.lockImages = new[] { Blank(), Blank() };
		menu.previewWorld = Make("PreviewWorld", null, Vector3.zero).transform;
		menu.skipToLevel = Make("SkipToLevel", null, Vector3.zero).AddComponent<PlayLevel>();

		starts = new Transform[2];
		menu.maps = new Transform[2];
		// Each map starts inactive and holds one child named START. It sits at (0, 0, 0) in Map1
		// and (30, 0, 0) in Map2, since both maps are at the origin.
		for (int i = 0; i < 2; i++)
		{
			menu.maps[i] = Make("Map" + (i + 1), null, Vector3.zero).transform;
			menu.maps[i].gameObject.SetActive(false);
			starts[i] = Make("START", menu.maps[i], new Vector3(30 * i, 0, 0)).transform;
		}

		menu.environment = Make("Environment", null, Vector3.zero).transform;
		// While Environment is inactive, the controller, vehicle and parking spot under it are not
		// woken, so none of their Start or Update runs.
		menu.environment.gameObject.SetActive(false);
		// The controller is tagged game, and its AudioSource holds the crash clip.
		var controller = Make("GameController", menu.environment, Vector3.zero, "game");
		controller.AddComponent<AudioSource>().clip = Clip("crash");
		game = controller.AddComponent<game>();
		game.timerText = Make("Timer", menu.gameScreen.transform, Vector3.zero).AddComponent<Text>();
		pauseButton = ButtonIn(menu.gameScreen, "Pause", game.Pause);
		homeButton = ButtonIn(menu.gameScreen, "Home", game.Home);
		retryButton = ButtonIn(tryAgain, "Retry", game.Retry);
		ButtonIn(endScreen, "Clear", null);
		game.tryAgain = tryAgain;
		game.gameScreen = menu.gameScreen;
		game.endScreen = endScreen;
		game.camscript = mainCamera.AddComponent<MouseOrbit>();
		// The timerDelay of 2 s is the wait that Program runs past by 0.3 s.
		game.timeLeft = 60;
		game.timerDelay = 2;

		// The vehicle starts tagged car at (0, 0, -50), with a 2 × 2 × 4 box collider.
		var vehicle = Make("CraneVehicle", menu.environment, new Vector3(0, 0, -50), "car");
		menu.craneVehicle = vehicle.transform;
		body = vehicle.AddComponent<Rigidbody>();
		vehicle.AddComponent<Collider>().size = new Vector3(2, 2, 4);
		car = vehicle.AddComponent<Car>();
		car.maxAngle = 30;
		car.maxTorque = 300;
		car.brakeTorque = 1000;
		car.turnSpeed = 60;
		car.steeringWheel = wheel;
		var wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++)
		{
			// Wheel i gets x 1 for even i and -1 for odd, and z 1.5 for the first two and -1.5 for
			// the rest. Wheel 0 is at (1, 0, 1.5) and wheel 3 at (-1, 0, -1.5), matching the front
			// right, front left, back right, back left order of the tuple below. Each sensor is
			// scaled out to 0.8 x and 1.2 z, so sensor 0 sits at (0.8, 0, 1.8).
			float x = i % 2 == 0 ? 1 : -1, z = i < 2 ? 1.5f : -1.5f;
			wheels[i] = Make("Wheel" + i, vehicle.transform, new Vector3(x, 0, z)).AddComponent<WheelCollider>();
			Make("Sensor" + i, vehicle.transform, new Vector3(x * 0.8f, 0, z * 1.2f), "carsensor");
		}
		(car.frontRight, car.frontLeft, car.backRight, car.backLeft) = (wheels[0], wheels[1], wheels[2], wheels[3]);
		// The cargo rides 2.5 above the vehicle's origin, tagged crate, with a Rigidbody of its
		// own.
		var cargo = Make("Cargo", vehicle.transform, new Vector3(0, 2.5f, 0), "crate");
		cargo.AddComponent<Rigidbody>();
		cargo.AddComponent<Collider>();
		cargo.AddComponent<Cargo>();

		var spot = Make("CarParkingSpot", menu.environment, new Vector3(0, 0, 20));
		var area = spot.AddComponent<Collider>();
		// A 4 × 4 × 6 trigger centred at z 20 spans x -2 to 2 and z 17 to 23.
		area.size = new Vector3(4, 4, 6);
		area.isTrigger = true;
		spot.AddComponent<CarParkingSpot>();
		// The crane is a bare marker object with no components.
		Make("Crane", menu.environment, new Vector3(0, 5, 26));
		// The cone, tagged cone, is in line with Map2's START at x 30, 8 units ahead along z.
		Make("Cone", menu.environment, new Vector3(30, 0, 8), "cone").AddComponent<Collider>();

		car.buttons = Make("UIButtonControl", null, Vector3.zero).AddComponent<UIButtonControl>();
		string[] names = { "Left", "Right", "Forward", "Backward" };
		// Screen-style positions within the 1024 × 768 Screen: the steering buttons at the bottom
		// left, Forward and Backward at the right.
		Vector3[] places = { new Vector3(100, 100, 0), new Vector3(250, 100, 0), new Vector3(900, 100, 0), new Vector3(900, 250, 0) };
		buttons = new UIButton[4];
		var images = new Image[4];
		for (int i = 0; i < 4; i++)
		{
			buttons[i] = Make(names[i], car.buttons.transform, places[i]).AddComponent<UIButton>();
			images[i] = buttons[i].gameObject.AddComponent<Image>();
		}
		// The wheel stands in for Left and Right; the scene is left as wheel mode, the mode Start keeps by default.
		menu.buttonsSteering = new[] { buttons[0], buttons[1] };
		menu.buttonImages = new[] { images[0], images[1] };
		for (int i = 0; i < 2; i++)
			buttons[i].enabled = images[i].enabled = false;

		sfx = Make("SFX", null, Vector3.zero).AddComponent<PlaySFX>();
		sfx.audioClips = new[] { Clip("click") };
		var musicObject = Make("Music", null, Vector3.zero);
		musicObject.AddComponent<AudioSource>();
		music = musicObject.AddComponent<PlayMusic>();
		// PlayMusic gets two clips, theme and race. The sound effects get the single click clip
		// above.
		music.musicList = new[] { Clip("theme"), Clip("race") };
	}
}
