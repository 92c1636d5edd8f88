// The start: it does Unity's part and no more. It builds the scenes that the scripts load, with their
// public fields set as the Inspector would and their buttons wired, runs frames, and turns typed lines
// into clicks, collisions and waiting.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	public const float Frame = 0.02f;
	static readonly string[] Scenes = { "MainMenu 1", "MainMenu", "Gameplay", "Environment Selection" };

	/// <summary>
	/// The static constructor hands Build to the engine before Main or a test first touches Host,
	/// so each Engine.Flush can rebuild the scene that LoadLevel asked for.
	/// </summary>
	static Host() { Engine.Builder = Build; }

	static void Main(string[] args) {
		// With no argument the first menu opens; a named scene goes through Do as well, so a name
		// outside Scenes prints the usage message instead of loading.
		Do("load " + (args.Length > 0 ? args[0] : "MainMenu 1"));
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}

	/// <summary>Carries out one typed line: wait SECONDS, click NAME, touch NAME, load SCENE or show.</summary>
	public static void Do(string line) {
		// Only the first space splits, so "load MainMenu 1" gives the command "load" and the
		// argument "MainMenu 1".
		var words = line.Trim().Split(' ', 2);
		var arg = words.Length > 1 ? words[1] : "";
		// The lookup runs for every command and sees only active objects, so clicking or touching
		// an inactive object falls through to the usage message.
		var target = GameObject.Find(arg);
		var button = target?.GetComponent<Button>();
		switch (words[0]) {
			case "wait" when float.TryParse(arg, out var seconds):
				// Each frame is 0.02 s, so "wait 6" runs 300 steps and "wait 0.1" runs 5; a number
				// that fails to parse reaches the usage message.
				for (int i = 0; i < Math.Round(seconds / Frame); i++) Engine.Step(Frame);
				return;
			case "load" when Scenes.Contains(arg):
				Engine.Load(arg);
				return;
			// A disabled button only prints a note. Flush still runs because a handler's LoadLevel
			// only marks the scene as pending.
			case "click" when button != null:
				if (button.enabled) button.onClick();
				else Console.WriteLine(arg + " is disabled");
				Engine.Flush();
				return;
			// Touching needs an active object named Bike, so it only works in the gameplay scene.
			case "touch" when target != null && GameObject.Find("Bike") is GameObject bike:
				Engine.Touch(bike, target);
				return;
			case "show":
				// The sky rotation is printed only once a skybox material has been set.
				Console.WriteLine($"time {Time.time:0.00}" + (RenderSettings.skybox == null ? "" : $", sky _Rotation {RenderSettings.skybox.GetFloat("_Rotation"):0.00}"));
				foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) {
					var text = o.GetComponent<Text>();
					Console.WriteLine(o.name + (text != null && text.enabled ? " \"" + text.text + "\"" : "")
						+ (o.GetComponent<Image>()?.enabled == true ? " [image]" : "")
						+ (o.GetComponent<Button>()?.enabled == false ? " [disabled]" : "")
						+ (o.GetComponent<AudioSource>()?.isPlaying == true ? " [playing]" : "")
						+ (o.GetComponent<LensFlare>()?.enabled == true ? " [on]" : "")
						+ (o.GetComponent<Rigidbody>()?.isKinematic == true ? " [frozen]" : "")
						+ (o.transform.localPosition.Equals(default(Vector3)) ? "" : " at " + o.transform.localPosition));
				}
				return;
			case "":
				return;
		}
		Console.WriteLine("not understood: " + line + " (wait SECONDS, click NAME, touch NAME, load SCENE, show; NAME an active object)");
	}

	/// <summary>
	/// The GameObject constructor adds the object to the engine's scene list, so every object made
	/// here is found and shown; an inactive one is switched off after it is created.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true) {
		var o = new GameObject(name);
		o.transform.SetParent(parent?.transform);
		if (!active) o.SetActive(false);
		return o;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() => Obj(name, parent, active).AddComponent<T>();

	/// <summary>
	/// The handler is assigned rather than added, so a later assignment replaces it.
	/// </summary>
	static Button Btn(string name, Action click, GameObject parent = null) {
		var b = Add<Button>(name, parent);
		b.onClick = click;
		return b;
	}

	/// <summary>
	/// Engine.Flush calls this after clearing the old scene. Both main menu scenes share the
	/// slideshow and the click sound, and "Environment Selection" builds no objects.
	/// </summary>
	static void Build(string scene) {
		Console.WriteLine("-- scene " + scene);
		if (scene.StartsWith("MainMenu")) {
			var show = Add<MainMenuAnimationScript>("Slideshow");
			show.img1 = Obj("img1", show.gameObject);
			show.img2 = Obj("img2", show.gameObject);
			show.img3 = Obj("img3", show.gameObject);
			show.img4 = Obj("img4", show.gameObject);
			Add<AudioSource>("buttonclick");
		}
		if (scene == "MainMenu 1") MainMenu1();
		if (scene == "MainMenu") {
			Add<Image>("Loading").enabled = false;
			var scroll = Add<LevelSelectionScriptScroll>("LevelSelection");
			for (int i = 0; i < 10; i++) {
				// Each lambda captures its own copy of the zero-based index: Level3Button passes
				// 2.
				int level = i;
				Btn("Level" + (i + 1) + "Button", () => scroll.LevelButtonClicked(level));
			}
			Btn("Back", scroll.BackButtonClicked);
		}
		if (scene == "Gameplay") Gameplay();
	}

	static void MainMenu1() {
		Add<GoogleMobileAdsDemoScript>("Ads");
		Btn("SoundButton", Add<MainMenuScriptNew>("MainMenu").SoundButtonClicked);
		var select = Add<LevelSelectionScript>("LevelSelection");
		select.Locks = Obj("Locks");
		select.LevelParent = Obj("LevelParent");
		select.Stars = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			int level = i;
			Obj("Lock" + (i + 1), select.Locks);
			var parent = Obj("Level" + (i + 1), select.LevelParent);
			Obj("Frame", parent);
			select.Stars[i] = Obj("Stars" + (i + 1), parent);
			// Each level's star holder gets three inactive Star children, which the selection
			// script switches on by index.
			for (int j = 0; j < 3; j++) Obj("Star", select.Stars[i], false);
			Btn("Level" + (i + 1) + "Button", () => select.LevelButtonClicked(level), parent);
		}
		select.buttondisabled = Enumerable.Range(1, 4).Select(i => Obj("buttondisabled" + i)).ToArray();
		select.sound = Obj("sound");
		select.logo = Obj("logo");
		// mainbtn starts inactive.
		select.mainbtn = Obj("mainbtn", null, false);
		Btn("Back", select.BackButtonClicked);
		Btn("Select", select.SelectButtonClicked);
		// The loading screen starts inactive, so it appears only when its script activates it.
		select.loadingscreenscript = Add<LoadingScreen>("LoadingScreen", null, false);
	}

	static void Gameplay() {
		var game = Add<GameplayScript>("GameManager");
		Add<GoogleMobileAdsDemoScript>("Ads");
		Add<LevelManagerScript>("LevelManager");
		// The bike carries the Player tag, a Rigidbody, a Collider and the controller that counts
		// coins and reports the finish.
		var bike = game.Bike = Obj("Bike");
		bike.tag = "Player";
		bike.AddComponent<Rigidbody>();
		bike.AddComponent<Collider>();
		bike.AddComponent<playercontroller>();
		for (int i = 0; i < 4; i++) Obj("BikePart" + i, bike);
		// The second child gets a renderer with two empty material slots and the fourth a trail
		// with one, for the level setup to fill from mat.
		bike.transform.GetChild(1).gameObject.AddComponent<MeshRenderer>().sharedMaterials = new Material[2];
		bike.transform.GetChild(3).gameObject.AddComponent<TrailRenderer>().sharedMaterials = new Material[1];
		game.mat = Enumerable.Range(0, 9).Select(i => new Material { name = "mat" + i }).ToArray();
		var levels = Obj("Levels");
		game.Levels = Enumerable.Range(1, 10).Select(i => Obj("Level" + i, levels, false)).ToArray();
		// Starting points lie 100 units apart: level index 3 starts at (0, 1, 300).
		game.Levelballposition = Enumerable.Range(0, 10).Select(i => new Vector3(0, 1, 100 * i)).ToArray();
		// 60 is the Inspector time that stays in place when no level setup replaces it.
		game.LevelTime = 60;
		game.TimeText = Add<Text>("TimeText");
		game.leveltext = Add<Text>("LevelText");
		game.GameCompleteDialog = Obj("GameCompleteDialog", null, false);
		game.RewardText = Add<Text>("Reward", game.GameCompleteDialog);
		game.GameFailDialog = Obj("GameFailDialog", null, false);
		game.GPsound = Obj("GPsound");
		// The music source plays from the start and is distinct from the GPsound object above.
		Add<AudioSource>("GPSound").Play();
		Add<AudioSource>("LevelFailsound");
		Add<AudioSource>("LevelCompleteSound");
		var failed = Add<Text>("LevelFailed");
		var end = Add<Text>("LevelEnd");
		failed.text = "Level Failed";
		end.text = "Level Complete";
		failed.enabled = end.enabled = false;
		var wait = Add<Image>("please wait");
		wait.enabled = false;
		Obj("spinner", wait.gameObject, false);
		var camera = Add<CameraShake>("Camera");
		// The shake script starts disabled, so it records the camera position only when something
		// enables it.
		camera.enabled = false;
		var hammer = Add<HammerScript>("Hammer");
		hammer.cam = camera.gameObject;
		hammer.gameObject.AddComponent<Collider>();
		var police = Add<LensFlayerHandlerScript>("PoliceCar");
		police.car1BL = Add<LensFlare>("BlueLight", police.gameObject);
		police.car1RL = Add<LensFlare>("RedLight", police.gameObject);
		police.car1BL.enabled = police.car1RL.enabled = false;
		// The tags match those the player controller checks: "Coin" objects are collected and
		// "Finish" ends the run.
		for (int i = 1; i <= 3; i++) Add<Collider>("Coin" + i).gameObject.tag = "Coin";
		Add<Collider>("Finish").gameObject.tag = "Finish";
		// A new material has no _Rotation yet, so it reads as 0 until something sets it.
		RenderSettings.skybox = new Material { name = "Skybox" };
		// The pause dialog starts inactive, so its OnEnable has not run and isGamePaused stays
		// false until the dialog opens.
		var pause = Add<PauseMenuScript>("PauseDialog", null, false);
		pause.Bike = bike;
		game.pausedialouge = pause.gameObject;
		Btn("Resume", pause.ResumeButtonClicked, pause.gameObject);
		game.GameButtons = new[] { Btn("Pause", game.pausebuttonclicked).gameObject, Obj("Controls") };
		// The button is created first and wired afterwards so that the handler can hide that same
		// button while it shows the game buttons.
		var start = Btn("Start", null);
		start.onClick = () => { game.ShowGameButtons(); start.gameObject.SetActive(false); };
	}
}
