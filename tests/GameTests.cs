/*
 * Drives the example scenes frame by frame through Engine and checks the menu, race and camera by
 * what is drawn, logged and saved, and by where objects end up. Engine, GameObject.scene,
 * PlayerPrefs and several flags are static. The assembly attribute therefore runs the tests one at
 * a time, and the constructor resets that state before each test. Helpers load a level, click or
 * press Escape and run frames, then find objects by name.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	public GameTests() {
		Engine.Reset();
		Engine.build = Example.Build;
		Example.race = "endlessMode";
		// Static flags keep their values from one test to the next, so each is put back to false.
		// MotorCamera.afterboost is raised by the camera test.
		PlayerControl.isdead = handleArrow.start = endlessTallguyControl.startGame = MotorCamera.afterboost = false;
	}

	static void Run(int frames) { for (int i = 0; i < frames; i++) Engine.Step(); }
	static Transform Find(string name) => GameObject.scene.First(g => g.name == name).transform;
	/// <summary>
	/// Matches by prefix on the last frame's drawn lines, so "button Play" matches that button's
	/// line with its rectangle after it.
	/// </summary>
	static bool Shows(string what) => Engine.drawn.Any(d => d.StartsWith(what));
	/// <summary>
	/// Runs two frames. In the first, GUI.Button takes the click, and a requested level loads when
	/// that Step ends. The second draws the screen that results, which is what Shows and later
	/// checks read.
	/// </summary>
	static void Click(float x, float y) { Engine.click = new[] { x, y }; Run(2); }
	static void Escape() { Engine.key = KeyCode.Escape; Engine.Step(); }
	static string Playing(string name) => Find(name).GetComponent<Opponentendless>().opponent.animation.playing;

	static void Menu() {
		Engine.Load(0);
		Engine.Step();
	}

	// The race after its first frame, every bike held still and put in place.
	static Transform Race(Vector3 player, params (string name, Vector3 place)[] opponents) {
		Engine.Load(1);
		Engine.Step();
		foreach (Rigidbody body in GameObject.scene.Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null)) body.velocity = Vector3.zero;
		foreach (var (name, place) in opponents) Find(name).position = place;
		Find("Player").position = player;
		return Find("Player");
	}

	[Fact]
	public void MenuStartShowsTheBannerAndKeepsTheSavedSettings() {
		PlayerPrefs.SetString("SoundOn", "False");
		Time.timeScale = 0;
		// The input is one line of spaces, which Main skips, then end of input, so only the menu's
		// first frame runs.
		System.Console.SetIn(new System.IO.StringReader(" \n"));
		Example.Main([]);
		Assert.True(BannerView.last.loaded && BannerView.last.shown);
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PlayLoadsTheRaceAndDestroysTheBanner() {
		Menu();
		Click(300, 200);
		Assert.Equal("endlessMode", Application.loadedLevelName);
		Assert.True(BannerView.last.destroyed);
	}

	[Fact]
	public void HelpShowsItsPictureUntilBackOrEscape() {
		Menu();
		Click(300, 250);
		Assert.True(Shows("HelpImage") && !Shows("button Play"));
		Click(700, 40);
		Assert.True(Shows("button Play") && !Shows("HelpImage"));
		Click(300, 250);
		Escape();
		Assert.True(Shows("button Play") && !Shows("HelpImage"));
	}

	[Fact]
	public void MoreGamesAndShareOpenTheirAddresses() {
		Menu();
		Click(300, 310);
		Click(300, 370);
		Assert.Equal(2, Engine.log.Count);
		Assert.Contains("store/apps/developer?id=Example%20Studio", Engine.log[0]);
		Assert.Contains("facebook.com/sharer.php", Engine.log[1]);
	}

	[Fact]
	public void TheSpeakerButtonMutesAndUnmutes() {
		Menu();
		Click(720, 50);
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOff"));
		Assert.Equal(0, AudioListener.volume);
		Click(720, 50);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOff"));
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void EscapeOpensTheQuitDialog() {
		Menu();
		Escape();
		Assert.True(Shows("ExitDailogBG") && !Shows("button Play"));
		Click(300, 300);
		Assert.True(Shows("button Play") && !Shows("ExitDailogBG"));
		Escape();
		Escape();
		Assert.True(Shows("button Play") && !Shows("ExitDailogBG"));
		Escape();
		Click(300, 200);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheBikeSwervesAroundAndSlowsBehindAnOpponent() {
		// Each case is (player x, Opponent3's z ahead, expected x, expected speed). At 3.4 ahead
		// the bike moves to x 2 at full speed, whether it started at 0 or 4. At 6.6 ahead it keeps
		// x 0 and slows to 10.
		foreach (var (x, ahead, swerved, speed) in new[] { (0, 3.4f, 2, 20), (4, 3.4f, 2, 20), (0, 6.6f, 0, 10) }) {
			Transform player = Race(new Vector3(x, 1, 0), ("Opponent3", new Vector3(x, 1, ahead)));
			player.rigidbody.velocity = new Vector3(0, 0, 20);
			Engine.Step();
			Assert.Equal(swerved, player.position.x);
			Assert.Equal(speed, player.rigidbody.velocity.z);
		}
	}

	[Fact]
	public void OnlyARunningRaceMovesTheBike() {
		// Each gate turns on one stop condition: crash, lap complete, dead or not started. The
		// setup that swerves in the test above must then keep x 0.
		for (int gate = 1; gate <= 4; gate++) {
			Transform player = Race(Vector3.up, ("Opponent3", new Vector3(0, 1, 3.4f)));
			player.rigidbody.velocity = new Vector3(0, 0, 20);
			player.GetComponent<PlayerControl>().crash = gate == 1;
			player.GetComponent<PlayerControl>().lapCompletebool = gate == 2;
			PlayerControl.isdead = gate == 3;
			PlayerControl.startGame = gate != 4;
			Engine.Step();
			Assert.Equal(0, player.position.x);
		}
	}

	[Fact]
	public void TheCameraEasesBehindItsTarget() {
		Transform player = Race(Vector3.up), camera = Find("Camera");
		Run(100);
		Assert.Equal(180, camera.eulerAngles.y, 0.1);
		Vector3 offset = camera.position - player.position;
		Assert.Equal(5.42, offset.y, 0.01);
		Assert.Equal(4.37, offset.z, 0.01);
	}

	[Fact]
	public void TheCameraComesNearerBeforeAWallTurnsInReverseDrawsBackAfterABoostAndStaysInAScene() {
		Transform player = Race(Vector3.up), camera = Find("Camera");
		MotorCamera follow = camera.GetComponent<MotorCamera>();
		Run(100);
		GameObject wall = new GameObject("Wall");
		// The bar sits halfway between the point 3 above the player and the camera's settled
		// offset (0, 5.42, 4.37), at (0, 4.21, 2.19). The check expects the camera 2.2 to 2.5 from
		// that point, about half its former distance of 5.
		wall.transform.position = player.position + new Vector3(0, 4.21f, 2.19f);
		wall.AddComponent<Collider>().size = new Vector3(4, 0.2f, 0.2f);
		Engine.Step();
		Assert.InRange((camera.position - player.position - new Vector3(0, 3, 0)).magnitude, 2.2, 2.5);
		MotorCamera.reverse = true;
		follow.distance = 9;
		MotorCamera.afterboost = true;
		Time.timeScale = 0.5f;
		Run(100);
		Assert.Equal(0, camera.eulerAngles.y, 0.1);
		Assert.InRange(follow.distance, 7.95, 8);
		Assert.Equal(1, Time.timeScale);
		// Any other name still builds the race. In this scene the camera is expected to stay at
		// its built z of -5.
		Example.race = "scene1";
		Race(Vector3.up);
		Run(10);
		Assert.Equal(-5, Find("Camera").position.z);
	}

	[Fact]
	public void TheKnockOutLevelHidesBikesFromTheLast() {
		for (int level = 1; level <= 5; level++) {
			PlayerPrefs.SetInt("KnockOutLevel", level);
			Race(Vector3.up);
			// Bike n is expected active when n < 7 - level, and bike1 always. Level 3 keeps bikes
			// 1 to 3, level 5 only bike1, and level 1 all five.
			for (int bike = 1; bike <= 5; bike++) Assert.Equal(bike < 7 - level || bike == 1, Find("bike" + bike).gameObject.active);
		}
	}

	[Fact]
	public void AnOpponentFallsBackToThePlayerAndAttacksBesideIt() {
		Transform player = Race(Vector3.up, ("Opponent1", new Vector3(-1.648953f, 1, 4))), opponent = Find("Opponent1");
		Engine.Step();
		Assert.Equal(3, opponent.position.z);
		Assert.Equal(40, opponent.GetComponent<Opponentendless>().wheelFL.eulerAngles.z, 0.01);
		Assert.Equal("race", Playing("Opponent1"));
		Run(2);
		string blow = Playing("Opponent1");
		// A mirrored scale of -1.5 goes with a punch, and 1.5 goes with an attack.
		Assert.Equal(blow == "attack" ? 1.5f : -1.5f, opponent.localScale.x);
		Assert.Contains(blow, new[] { "attack", "punch" });
		player.position = new Vector3(20, 1, 0);
		Run(20);
		Assert.Equal(blow, Playing("Opponent1"));
		Run(20);
		Assert.Equal("race", Playing("Opponent1"));
	}

	[Fact]
	public void TheHeavyBikeGameBringsOpponentsBackIntoTheirLanes() {
		Example.race = "heavybikeGame";
		// Both opponents start just outside their built lanes' x, -1.648953 and 7.462253, with the
		// player far behind. After one frame each is expected 0.1 nearer its lane.
		Race(new Vector3(0, 1, -100), ("Opponent1", new Vector3(-2, 1, 0)), ("Opponent2", new Vector3(7.8f, 1, 0)));
		Engine.Step();
		Assert.Equal(-1.9f, Find("Opponent1").position.x, 0.001);
		Assert.Equal(7.7f, Find("Opponent2").position.x, 0.001);
	}

	[Fact]
	public void ACrashedOpponentStandsStillAndACrashedPlayerIsLeftAlone() {
		Transform player = Race(Vector3.up, ("Opponent1", new Vector3(-1.648953f, 1, 0)), ("Opponent3", new Vector3(0, 1, 4)));
		Find("Opponent2").GetComponent<Opponentendless>().crashed = true;
		Find("Opponent2").rigidbody.velocity = new Vector3(0, 0, 10);
		player.GetComponent<endlessmodeControl>().crash = true;
		Run(5);
		Assert.Equal(Vector3.zero, Find("Opponent2").rigidbody.velocity);
		Assert.Equal(4, Find("Opponent3").position.z);
		Assert.Equal("race", Playing("Opponent1"));
	}
}
