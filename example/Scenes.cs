// The host's scene set-up: for each level index, the objects, components and field values that the scripts look
// up or read, named as the scripts spell them. Cameras sit so that a clickable object's screen point is its (x, y).
// Art the scenes would hold (sprites, sound clips) is a blank placeholder.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Host.Load calls this with the level index; level 0 and indices above 8 create nothing.
	/// </summary>
	public static void Setup(int level)
	{
		if (level == 1)
			MainMenu();
		else if (level == 2)
			HowToPlay();
		else if (level == 3)
			LevelSelection();
		else if (level >= 4 && level <= 8)
			Chase(level);
	}

	static void MainMenu()
	{
		MainMenuScene menu = Make("MainMenu", 0, 0).AddComponent<MainMenuScene>();
		menu.gameObject.AddComponent<AudioSource>();
		menu.click = new AudioClip { name = "click" };
		menu.ControllerCamera = AddCamera("ControllerCamera", -10);
		menu.Play = Button("Play", 400, 360);
		menu.Exit = Button("Exit", 400, 280);
		menu.More = Button("More", 200, 80);
		// Rate gets its box but is stored in no field of the menu.
		Button("Rate", 600, 80);
		// The dialog is hidden before its children are made: yes and no stay active themselves but
		// count as inactive in the hierarchy until exitDailog is shown, so Find and the collider
		// pass skip them.
		menu.exitDailog = Hidden(Make("exitDailog", 400, 180));
		menu.yes = Button("yes", 300, 180, menu.exitDailog);
		menu.no = Button("no", 500, 180, menu.exitDailog);
	}

	static void HowToPlay()
	{
		HowtoPlay how = Make("HowtoPlay", 0, 0).AddComponent<HowtoPlay>();
		how.gameObject.AddComponent<AudioSource>();
		how.click = new AudioClip { name = "click" };
		AddCamera("Main Camera", -10).gameObject.tag = "MainCamera";
		how.Play = Button("Play", 600, 60);
		how.back = Button("back", 200, 60);
		how.loading = Hidden(Make("loading", 400, 240));
	}

	static void LevelSelection()
	{
		LevelSelectionScript select = Make("LevelSelection", 0, 0).AddComponent<LevelSelectionScript>();
		select.gameObject.AddComponent<AudioSource>();
		select.touch = new AudioClip { name = "touch" };
		AddCamera("Main Camera", -10).gameObject.tag = "MainCamera";
		// Five level buttons in a row at y 300, where x = 80 + 160 i gives 80, 240, 400, 560 and
		// 720; each lock is a hidden object at the same point with no collider.
		select.Levels = new Transform[5];
		select.locks = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			select.Levels[i] = Button("Level" + (i + 1), 80 + 160 * i, 300).transform;
			select.locks[i] = Hidden(Make("lock" + (i + 1), 80 + 160 * i, 300)).transform;
		}
		select.BackButton = Button("BackButton", 60, 60);
		select.Loading = Hidden(Make("Loading", 400, 240));
	}

	/// <summary>Levels 4 to 8: the police car, the thief, Max on foot beside a car he can take, water and people.
	/// Level 5 adds the kidnapped man; level 7 opens with the car robbery.</summary>
	static void Chase(int level)
	{
		// GameController and SmoothFollow share this camera object; SmoothFollow gets no target
		// here, so its LateUpdate returns at once until SetTarget is called.
		GameObject cam = Make("Main Camera", 0, 5, -10);
		GameController game = cam.AddComponent<GameController>();
		SmoothFollow follow = cam.AddComponent<SmoothFollow>();
		cam.AddComponent<AudioSource>();
		game.win = new AudioClip { name = "win" };
		game.failed = new AudioClip { name = "failed" };
		game.GameOver = new Sprite { name = "GameOver" };

		// The pedals sit at z -1000, ten units in front of this camera at z -1010, just as the
		// menu buttons sit ten units in front of a camera at -10.
		AddCamera("hcamera", -1010);
		// Break is at x 560 and Gas and gear at 700; gear is higher, at y 250 against 100.
		foreach (string pedal in new[] { "Gas", "Break", "gear" })
			Box(Make(pedal, pedal == "Break" ? 560 : 700, pedal == "gear" ? 250 : 100, -1000), 100, 60, 1).AddComponent<SpriteRenderer>();
		foreach (string text in new[] { "TimerText", "ScoresText", "killsText" })
			Make(text, 400, 450).AddComponent<Text>();
		game.GameControls = Make("GameControls", 0, 0);
		// As a child of GameControls, the pause button is inactive in the hierarchy whenever
		// GameControls is.
		game.PauseButton = Make("PauseButton", 760, 450, 0, game.GameControls);
		game.PauseButton.AddComponent<Button>();
		game.PauseDialoge = Hidden(Make("PauseDialoge", 400, 240));
		game.GameOverDialoge = Hidden(Make("GameOverDialoge", 400, 240));
		// The game-over text, image and Nextbutton are children of the hidden dialog, so they
		// count as inactive until it is shown; Nextbutton gets no component.
		game.TimeGameOver = Make("TimeGameOver", 400, 300, 0, game.GameOverDialoge);
		game.TimeGameOver.AddComponent<Text>();
		game.ScoreGameOver = Make("ScoreGameOver", 400, 250, 0, game.GameOverDialoge);
		game.ScoreGameOver.AddComponent<Text>();
		game.GameOverImage = Make("GameOverImage", 400, 350, 0, game.GameOverDialoge);
		game.GameOverImage.AddComponent<Image>();
		game.Nextbutton = Make("Nextbutton", 600, 100, 0, game.GameOverDialoge);

		// The help panel starts active and holds ObjectiveText, its text and a hidden okButton;
		// the same object becomes GameController's helpDailouge.
		GameObject help = Make("help", 400, 240);
		ObjectiveText objective = help.AddComponent<ObjectiveText>();
		objective.help = help;
		objective.objtext = Make("objective", 400, 300, 0, help).AddComponent<Text>();
		objective.okButton = Hidden(Make("okButton", 400, 100, 0, help));
		game.helpDailouge = help;
		// The chained assignment stores the hidden controls object in game.controls and also keeps
		// it here for the car, Max and water scripts.
		GameObject controls = game.controls = Hidden(Make("controls", 0, 0));
		// punch and walk start shown; drive and leave start hidden, both at (600, 350).
		GameObject punch = Make("punch", 700, 350), walk = Make("walk", 100, 100);
		GameObject drive = Hidden(Make("drive", 600, 350)), leave = Hidden(Make("leave", 600, 350));

		// Car0 is drivable only, so CarController and Rotation run; Thief is traffic only, at z
		// 30; Car_Standard has both, with the traffic script running and the driving scripts off.
		Car("Car0", 0, 0, true, false);
		Make("siran", 0, 0).AddComponent<AudioSource>().enabled = false;
		Car("Thief", 0, 30, false, true);
		GameObject standard = Car("Car_Standard", 20, 0, true, true);
		standard.tag = "car";
		standard.GetComponent<TrafficCarController>().controls = controls;
		standard.GetComponent<TrafficCarController>().joustick = walk;

		GameObject max = Make("MAX", 30, 0, 0);
		// CharacterController is a Collider here, so this 1 x 2 x 1 size is also Max's box for
		// overlaps.
		max.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
		CarGrab grab = max.AddComponent<CarGrab>();
		grab.Max = max;
		grab.controls = controls;
		grab.joustick = walk;
		grab.sitButton = drive;
		grab.leaveButton = leave;
		grab.punchButton = punch;

		// A 10 x 2 x 10 trigger box at x -60: an overlap with it sends OnTriggerEnter, not
		// OnCollisionEnter, to both objects.
		GameObject water = Box(Make("water", -60, 0, 0), 10, 2, 10);
		water.GetComponent<Collider>().isTrigger = true;
		Drowned drowned = water.AddComponent<Drowned>();
		drowned.controls = controls;
		drowned.punch = punch;
		drowned.walk = walk;
		drowned.drive = drive;

		CharactersScript person = Walker("pedestrian", 60, 40).AddComponent<CharactersScript>();
		// The pedestrian at (60, 0, 40) gets two targets at z 60, one at x 60 and one at x 80.
		person.charcterTargets = new[] { Make("target0", 60, 0, 60), Make("target1", 80, 0, 60) };
		// speed is not public, so it is set to 2 by reflection.
		typeof(CharactersScript).GetField("speed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(person, 2f);

		// Level 5 only: a walker at (-30, 0, 60) moving at 1.5.
		if (level == 5)
			Walker("kidnapped", -30, 60).AddComponent<KidnappedWalk>().speed = 1.5f;
		if (level == 7)
		{
			GameObject citizen = Make("citizen", -20, 0, -20);
			// The Animation indexer creates a clip's state on first use, so these lines add the
			// Death, Animation3 and walk clips with their lengths.
			citizen.AddComponent<Animation>()["Death"].length = 2;
			GameObject robber = Make("robber", -21, 0, -20);
			Animation moves = robber.AddComponent<Animation>();
			moves["Animation3"].length = 1;
			moves["walk"].length = 1;
			CarRobbery robbery = robber.AddComponent<CarRobbery>();
			robbery.citizen = citizen;
			robbery.theftCar = standard;
			robbery.controls = controls;
			robbery.help = help;
			// Level 7 opens on the robbery: help is hidden, ObjectiveText is off, the camera does
			// not follow, and isCarRobbery tells GameController.
			help.SetActive(false);
			objective.enabled = false;
			follow.enabled = false;
			game.isCarRobbery = true;
		}
	}

	/// <summary>A car body (Rigidbody of mass 1200, box) with four wheels, two front disks and four tyres, driven
	/// by CarController and Rotation, by TrafficCarController along two waypoints, or both (the traffic script on).</summary>
	static GameObject Car(string name, float x, float z, bool drivable, bool traffic)
	{
		GameObject car = Box(Make(name, x, 0, z), 2, 1.5f, 4);
		car.AddComponent<Rigidbody>().mass = 1200;
		// Each part is a child of the car, placed at the car's x and z.
		Transform[] wheels = Parts(car, "wheel", 4), frdisks = Parts(car, "frdisk", 2), tyres = Parts(car, "tyre", 4);
		foreach (Transform wheel in wheels)
			wheel.gameObject.AddComponent<WheelCollider>();
		if (drivable)
		{
			CarController driver = car.AddComponent<CarController>();
			driver.wheels = wheels;
			driver.frdisks = frdisks;
			driver.tyre = tyres;
			// One chained assignment: CarController and Rotation are both enabled exactly when the
			// car is not traffic.
			driver.enabled = car.AddComponent<Rotation>().enabled = !traffic;
		}
		if (traffic)
		{
			TrafficCarController run = car.AddComponent<TrafficCarController>();
			run.wheels = wheels;
			run.frdisks = frdisks;
			run.tyre = tyres;
			run.enginePower = 1000;
			run.AreaforChangePAth = 5;
			// Two waypoints 50 ahead in z, the second also 40 to the side: for Thief at (0, 30)
			// they are (0, 0, 80) and (40, 0, 80).
			run.target = new[] { Make(name + "_waypoint0", x, 0, z + 50).transform, Make(name + "_waypoint1", x + 40, 0, z + 50).transform };
		}
		return car;
	}

	static Transform[] Parts(GameObject car, string part, int count)
	{
		Transform[] parts = new Transform[count];
		for (int i = 0; i < count; i++)
			parts[i] = Make(car.name + "_" + part + i, car.transform.position.x, 0, car.transform.position.z, car).transform;
		return parts;
	}

	static GameObject Walker(string name, float x, float z)
	{
		GameObject walker = Make(name, x, 0, z);
		walker.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
		walker.AddComponent<Animation>()["walk"].length = 1;
		return walker;
	}

	static Camera AddCamera(string name, float z)
	{
		// The camera sits at the screen's centre in x and y, with the given z as its depth.
		return Make(name, Screen.width / 2, Screen.height / 2, z).AddComponent<Camera>();
	}

	static GameObject Button(string name, float x, float y, GameObject parent = null)
	{
		// Buttons are 100 x 60 x 1 boxes at z 0, centred on the given point.
		return Box(Make(name, x, y, 0, parent), 100, 60, 1);
	}

	static GameObject Box(GameObject g, float width, float height, float depth)
	{
		g.AddComponent<Collider>().size = new Vector3(width, height, depth);
		return g;
	}

	static GameObject Hidden(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	static GameObject Make(string name, float x, float y, float z = 0, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		// The position is set first; the Transform.parent setter keeps the world position, so the
		// object still ends at (x, y, z).
		if (parent != null)
			g.transform.parent = parent.transform;
		return g;
	}
}
