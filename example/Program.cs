// Does Unity's part: builds the scenes in code, runs the frames and passes typed keys and clicks on.
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;

public static class Example {
	/// <summary>
	/// The level name for level 1. Main replaces it with its first argument and Build returns it.
	/// Only "heavybikeGame" gives the player endlessTallguyControl instead of endlessmodeControl.
	/// </summary>
	public static string race = "endlessMode";

	/// <summary>
	/// The parent is set before the position, so position is read as a world point and stored
	/// relative to the parent. For example, eventPoint at (0, 1, 1.6) under the player at (0, 1, 0)
	/// stores localPosition (0, 0, 1.6).
	/// </summary>
	static GameObject Make(string name, Vector3 position, Transform parent = null) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = position;
		return g;
	}

	static GameObject Bike(string name, string tag, Vector3 position) {
		GameObject g = Make(name, position);
		g.tag = tag;
		g.AddComponent<Collider>().size = new Vector3(1, 3, 3);
		return g;
	}

	// Level 0 is the main menu, level 1 the race; returns the level's name.
	public static string Build(int level) {
		if (level == 0) {
			MainMenuScript menu = Make("Menu", Vector3.zero).AddComponent<MainMenuScript>();
			string[] styles = { "Play", "Help", "MoreGames", "Share", "Yes", "No", "SoundOff", "SoundOn" };
			// Eighteen styles: indexes 0 to 7 take the names in styles, 17 is "Back", and 8 to 16
			// become "Style8" to "Style16". GUI.Button prints these names in its "button" lines.
			menu.AllButtons = new GUISkin { customStyles = Enumerable.Range(0, 18).Select(i => new GUIStyle { name = i < 8 ? styles[i] : i == 17 ? "Back" : "Style" + i }).ToArray() };
			menu.BackgroundMenu = new Texture { name = "BackgroundMenu" };
			menu.HelpImage = new Texture { name = "HelpImage" };
			menu.ExitDailogBG = new Texture { name = "ExitDailogBG" };
			menu.SettingDailogBG = new Texture { name = "SettingDailogBG" };
			return "menu";
		}
		// The road spans x -7 to 13, y -1 to 0 and z -500 to 1500. A downward ray from a bike at y
		// 1 therefore meets its top at distance 1, just inside controlsofPlayer's one-unit reach.
		Make("Road", new Vector3(3, -0.5f, 500)).AddComponent<Collider>().size = new Vector3(20, 1, 2000);
		GameObject player = Bike("Player", "Player", new Vector3(0, 1, 0));
		player.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
		player.AddComponent<PlayerControl>();
		player.AddComponent<controlsofPlayer>();
		if (race == "heavybikeGame") player.AddComponent<endlessTallguyControl>();
		else player.AddComponent<endlessmodeControl>();
		MotorAnimation motor = player.AddComponent<MotorAnimation>();
		motor.player = motor.playerRoot = player.transform;
		motor.eventPoint = Make("eventPoint", new Vector3(0, 1, 1.6f), player.transform).transform;
		motor.backHit = Make("backHit", new Vector3(0, 1, -1.6f), player.transform).transform;
		Make("HandleArrow", Vector3.zero).AddComponent<handleArrow>();

		string[] clips = { "punch", "idle", "attack", "stunt", "race" };
		Vector3[] places = { new Vector3(-1.648953f, 1, 7), new Vector3(7.462253f, 1, 20), new Vector3(0, 1, 10) };
		for (int i = 0; i < places.Length; i++) {
			GameObject bike = Bike("Opponent" + (i + 1), "Opponent", places[i]);
			bike.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			bike.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
			Opponentendless opponent = bike.AddComponent<Opponentendless>();
			opponent.player = player.transform;
			// The rider is a child object that carries the Animation, and
			// opponent.opponent.animation finds it there.
			opponent.opponent = Make("Rider", places[i], bike.transform).transform;
			opponent.opponent.gameObject.AddComponent<Animation>();
			opponent.wheelFL = Make("wheelFL", places[i] + new Vector3(0, -0.5f, 1), bike.transform).transform;
			opponent.wheelRL = Make("wheelRL", places[i] + new Vector3(0, -0.5f, -1), bike.transform).transform;
			// Lengths run from 0.5 to 0.9 in the order of clips. That order must match the tuple
			// below, which hands the clips to punch, idle, attack, stunt and race.
			AnimationClip[] made = clips.Select((c, n) => new AnimationClip { name = c, length = 0.5f + n * 0.1f }).ToArray();
			foreach (AnimationClip clip in made) opponent.opponent.animation.AddClip(clip, clip.name);
			(opponent.punch, opponent.idle, opponent.attack, opponent.stunt, opponent.race) = (made[0], made[1], made[2], made[3], made[4]);
		}

		ObjectController knockOut = Make("KnockOut", Vector3.zero).AddComponent<ObjectController>();
		Transform[] bikes = Enumerable.Range(1, 5).Select(i => Bike("bike" + i, "Opponent", new Vector3(3, 1, 100 + 10 * i)).transform).ToArray();
		(knockOut.bike1, knockOut.bike2, knockOut.bike3, knockOut.bike4, knockOut.bike5) = (bikes[0], bikes[1], bikes[2], bikes[3], bikes[4]);

		MotorCamera camera = Make("Camera", new Vector3(0, 4, -5)).AddComponent<MotorCamera>();
		camera.target = camera.player = player.transform;
		// Converts to a LayerMask with only bit 0 set, which lets rays hit the objects made here
		// because they keep the default layer 0.
		camera.lineOfSightMask = 1;
		return race;
	}

	/// <summary>
	/// Prints the frame's drawn lines and the log, then clears only the log, because Step clears
	/// drawn itself. After that it prints the banner state, then the tagged objects and the camera.
	/// </summary>
	static void Show() {
		foreach (string line in Engine.drawn.Concat(Engine.log)) Console.WriteLine(line);
		Engine.log.Clear();
		if (BannerView.last != null) Console.WriteLine("ad banner " + (BannerView.last.destroyed ? "destroyed" : BannerView.last.shown ? "shown" : "loaded"));
		foreach (GameObject g in GameObject.scene.Where(g => g.tag != "Untagged" || g.name == "Camera")) {
			Opponentendless rider = g.GetComponent<Opponentendless>();
			Console.WriteLine($"{g.name} at {g.transform.position} speed {g.GetComponent<Rigidbody>()?.velocity.z:0.0} {rider?.opponent.animation.playing}{(g.active ? "" : " hidden")}");
		}
		Console.WriteLine("--");
	}

	/// <summary>
	/// Loads the menu and runs its first frame, then reads "key NAME", "click X Y" and "step N".
	/// Any other first word runs one frame, a blank line runs none, and the loop ends on
	/// Application.Quit or at end of input.
	/// </summary>
	public static void Main(string[] args) {
		if (args.Length > 0) race = args[0];
		Engine.build = Build;
		Engine.Load(0);
		Engine.Step();
		Show();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			int frames = 1;
			if (words[0] == "key") Engine.key = Enum.Parse<KeyCode>(words[1]);
			else if (words[0] == "click") Engine.click = new[] { float.Parse(words[1]), float.Parse(words[2]) };
			else if (words[0] == "step") frames = int.Parse(words[1]);
			// Step clears key and click after each frame, so they reach only the first of these
			// frames.
			for (int i = 0; i < frames && !Engine.quit; i++) Engine.Step();
			Show();
		}
	}
}
