// The start: does Unity's part for the game. It builds the scenes from the game's own classes, wired
// as the inspector would, loads scene "0", runs frames and turns the commands read from standard
// input (see README.md) into input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the host for the game's scripts. Each scene builder below only creates objects and sets
/// their fields, and Engine.Load calls every Awake after the builder returns, so the values set
/// here are in place by then.
/// </summary>
static class Program {
	/// <summary>
	/// This is the number of level scenes Main registers and of level buttons Menu builds. Levels
	/// gets the same value, so its Awake sums the saved scores of exactly these levels.
	/// </summary>
	const int levelCount = 3;

	/// <summary>
	/// The new object adds itself to Engine.objects in its constructor, so it takes part in frames
	/// and in Find at once.
	/// </summary>
	static GameObject Make (string name, float x = 0, float y = 0, float z = 0) {
		GameObject o = new GameObject (name);
		o.transform.localPosition = new Vector3 (x, y, z);
		return o;
	}

	/// <summary>
	/// Adding the RectTransform replaces the Transform the constructor added, so o.transform then
	/// returns it.
	/// </summary>
	static GameObject Ui (string name, float x = 0) {
		GameObject o = new GameObject (name);
		o.AddComponent<RectTransform> ().localPosition = new Vector3 (x, 0, 0);
		return o;
	}

	/// <summary>
	/// Searches live objects in creation order and returns the first component of type T, or null
	/// when none exists. A call on that null throws, and Main reports it as "cannot do".
	/// </summary>
	static T Find<T> () where T : Component {
		return Engine.objects.Select (o => o.GetComponent<T> ()).FirstOrDefault (c => c != null);
	}

	static void Lighting () {
		Make ("Lighting").AddComponent<Lighting> ().Skybox = new[] { new Material { name = "Blank" } };
	}

	static void Menu () {
		GameObject o = Make ("Flash");
		// The flash starts fully transparent here; Show prints its alpha as "a=", which the tests
		// read.
		o.AddComponent<SpriteRenderer> ().color = new Color (0, 0, 0, 0);
		Flash flash = o.AddComponent<Flash> ();
		CameraMenu camera = Make ("Camera", 0, 0, -25).AddComponent<CameraMenu> ();
		camera.Flash = flash;
		camera.speedMove = 60;
		camera.Setting = Make ("Setting").AddComponent<Setting> ();
		Levels levels = Make ("Levels").AddComponent<Levels> ();
		levels.levelCount = levelCount;
		// Buttons are labelled "1" to levelCount, and Click finds a level button by this label, so
		// the label text is also its lookup key.
		for (int i = 1; i <= levelCount; i++) {
			o = Ui ("Level" + i);
			LevelRunButton button = o.AddComponent<LevelRunButton> ();
			button.Levels = levels;
			button.Text = o.AddComponent<Text> ();
			button.Text.text = "" + i;
		}
		Ui ("Content").AddComponent<Content> ();
		Make ("GooglePlayServices").AddComponent<GooglePlayServices> ().Levels = levels;
		o = Make ("GAv3");
		o.AddComponent<Analytics> ().GoogleAnalyticsV3 = o.AddComponent<GoogleAnalyticsV3> ();
		Lighting ();
	}

	static void LevelScene () {
		Level level = Make ("Level").AddComponent<Level> ();
		level.CameraLevel = Make ("Camera", -30, 0, -25).AddComponent<CameraLevel> ();
		level.CameraLevel.Level = level;
		level.CameraLevel.speedMove = 60;
		level.CameraLevel.bOnPos = true;
		level.TouchText = Ui ("TouchText").AddComponent<Text> ();
		level.ScorePlus = Ui ("ScorePlus").AddComponent<Text> ();
		level.Buttons = Ui ("Buttons", 500).AddComponent<Buttons> ();
		level.Sound = Make ("Sound").AddComponent<Sound> ();
		level.Sound.PressAu = Make ("PressAu").AddComponent<AudioSource> ();
		level.Sound.LostAu = Make ("LostAu").AddComponent<AudioSource> ();

		// The box starts at y -5 and the player at y 5; the tests expect both back at these
		// heights after a fall.
		GameObject o = Make ("Box", 0, -5);
		o.AddComponent<Rigidbody> ();
		Box box = level.Box = o.AddComponent<Box> ();
		box.Level = level;
		box.mcBox = o.AddComponent<MeshCollider> ();
		box.bxPlace = o.AddComponent<BoxCollider> ();
		o = Make ("Knob", 0, 1);
		box.mcKnob = o.AddComponent<MeshCollider> ();
		box.Knob = o.AddComponent<Knob> ();
		box.Knob.Level = level;
		box.Knob.Sound = level.Sound;
		box.Knob.tf = o.transform;

		o = Make ("Player", -5, 5);
		o.tag = "Player";
		o.AddComponent<Rigidbody> ();
		o.AddComponent<CapsuleCollider> ();
		level.Player = o.AddComponent<Player> ();
		o.AddComponent<CapsuleDead> ().Level = level;

		o = Make ("World");
		o.AddComponent<Rigidbody> ();
		World world = o.AddComponent<World> ();
		world.Level = level;
		world.force = 10;
		level.BlockManage = o.AddComponent<BlockManage> ();
		level.BlockManage.World = world;
		level.BlockManage.speed = 1;

		// Makes two blocks tagged "Block", at x 4 and 8. Only the second gets a BlockMove, and the
		// tests watch its velocity as "Block2".
		for (int i = 1; i <= 2; i++) {
			o = Make ("Block" + i, 4 * i, 0);
			o.tag = "Block";
			o.AddComponent<Rigidbody> ();
			o.AddComponent<BoxCollider> ();
			if (i == 2) {
				BlockMove move = o.AddComponent<BlockMove> ();
				move.forceXSet = 5;
				move.timeForceX = 1;
			}
			o.AddComponent<Block> ();
		}

		o = Make ("Crystal", 5, 5);
		o.AddComponent<Rigidbody> ();
		o.AddComponent<CapsuleCollider> ();
		Crystal crystal = o.AddComponent<Crystal> ();
		crystal.rotSpeed = 1;
		crystal.launchSpeed = 100;
		crystal.bRot = true;
		crystal.psObj = o;
		crystal.ps = o.AddComponent<ParticleSystem> ();

		level.AdMob = Make ("AdMob").AddComponent<AdMob> ();
		level.AdMob.bAd = true;
		Lighting ();
	}

	static void Run (float seconds) {
		// One frame is 1/60 s of game time, so a wait runs seconds times 60 frames, rounded: "wait
		// 0.45" gives 27 frames, "wait 0.02" gives 1 and "wait 0" none. The loop stops early once
		// Application.Quit has set bQuit.
		for (int i = 0; i < Math.Round (seconds * 60) && !Application.bQuit; i++) Engine.Frame ();
	}

	/// <summary>
	/// w[1] names the button. A missing word throws, which Main reports; an unknown name only
	/// prints a line.
	/// </summary>
	static void Click (string[] w) {
		switch (w [1]) {
		case "play": Find<CameraMenu> ().MoveRight (); break;
		case "settings": Find<CameraMenu> ().MoveDown (); break;
		case "leaderboard":
			Find<CameraMenu> ().MoveUp ();
			Find<GooglePlayServices> ().LeaderboardShow ();
			break;
		case "achievements": Find<GooglePlayServices> ().AchievementShow (); break;
		case "level":
			// The button label must equal w[2] exactly. A level scene has no buttons, so First
			// throws there.
			Engine.objects.Select (o => o.GetComponent<LevelRunButton> ()).First (b => b != null && b.Text.text == w [2]).SetL ();
			Find<CameraMenu> ().TheLevelSelected ();
			// LevelRun loads the scene named by Levels.l after 0.4 s of game time, so the level
			// appears only after later frames run.
			Find<Levels> ().LevelRun ();
			break;
		case "next": Find<CameraLevel> ().LevelNext (); break;
		case "restart": Find<Level> ().LevelGoRestart (); break;
		default: Console.WriteLine ("no button " + w [1]); break;
		}
	}

	/// <summary>
	/// Prints one line per live object: name and position, then velocity and angular velocity for a
	/// Rigidbody, quoted text for a Text, and alpha with two decimals for a SpriteRenderer. The
	/// tests parse this format.
	/// </summary>
	static void Show () {
		foreach (GameObject o in Engine.objects) {
			string s = o.name + " " + o.transform.localPosition;
			Rigidbody rb = o.GetComponent<Rigidbody> ();
			if (rb) s += " v" + rb.velocity + " w" + rb.angularVelocity;
			Text text = o.GetComponent<Text> ();
			if (text) s += " \"" + text.text + "\"";
			SpriteRenderer sp = o.GetComponent<SpriteRenderer> ();
			if (sp) s += " a=" + sp.color.a.ToString ("F2");
			Console.WriteLine (s);
		}
	}

	static void Command (string[] w) {
		switch (w [0]) {
		case "wait": Run (float.Parse (w [1])); break;
		case "escape":
			// Frame clears keyDown at its end, so the key counts as down for this one frame only.
			Input.keyDown = KeyCode.Escape;
			Engine.Frame ();
			break;
		case "touch" when w [1] == "left" || w [1] == "right":
			// With a width of 1080 this puts the finger at x 270 or 810, on either side of 540,
			// the half that World compares against.
			Input.mousePosition = new Vector3 (w [1] == "left" ? Screen.width / 4 : Screen.width * 3 / 4, 0, 0);
			Input.bTouch = true;
			// The first frame of the run sees the press as new, so each touch command gives one
			// GetMouseButtonDown. With a time that rounds to no frames, the press is never seen.
			Run (float.Parse (w [2]));
			Input.bTouch = false;
			// Runs one frame with the finger up, so scripts see the release before the next
			// command.
			Engine.Frame ();
			break;
		case "click": Click (w); break;
		// Every component on the knob's object gets OnTriggerStay with the player's capsule
		// collider as its argument.
		case "knob": Find<Knob> ().gameObject.SendMessage ("OnTriggerStay", Find<Player> ().GetComponent<CapsuleCollider> ()); break;
		case "crystal": Find<Crystal> ().gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = Find<Player> ().gameObject }); break;
		case "fall":
			// Names are compared in lower case, so w[1] must be lower case ("fall box"). Only y
			// changes, to -100.
			Transform tf = Engine.objects.First (o => o.name.ToLower () == w [1]).transform;
			tf.localPosition = new Vector3 (tf.localPosition.x, -100, tf.localPosition.z);
			break;
		case "show": Show (); break;
		default: Console.WriteLine ("unknown command: " + string.Join (" ", w)); break;
		}
	}

	static void Main () {
		// float.Parse of command times and the "F2" alpha in Show follow the current culture, so
		// this keeps a decimal point on every machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.scenes ["0"] = Menu;
		// Every level scene is built by the same builder; only the scene name differs.
		for (int i = 1; i <= levelCount; i++) Engine.scenes ["" + i] = LevelScene;
		// LoadScene only records the name. This first Frame builds the menu and calls Awake at its
		// end, and Start runs on the next frame.
		SceneManager.LoadScene ("0");
		Engine.Frame ();
		string line;
		// Reads commands until input ends or the game has quit.
		while (!Application.bQuit && (line = Console.ReadLine ()) != null) {
			string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			try {
				Command (w);
			} catch (Exception e) {
				// A failing command is reported and the next line is read, so one bad line does
				// not end the run.
				Console.WriteLine ("cannot do \"" + line + "\": " + e.Message);
			}
		}
	}
}
