/*
 * Each xUnit test drives the example scenes through Host.Do with typed lines, then checks which
 * objects are active, component flags, PlayerPrefs keys and the captured console output. The
 * engine's object list, PlayerPrefs and the scripts' static flags are shared by every test, so
 * parallel runs are turned off and the constructor resets what the tests depend on. Several tests
 * check timings against the host's fixed step of 0.02 s.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the scenes of example/ with the same typed lines a player would use.
public class GameTests {
	/// <summary>
	/// Captures every console line, including the ad stubs' Debug.Log messages, so Logged can count
	/// them.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public GameTests() {
		Console.SetOut(log);
		// PlayerPrefs and the sound flag are static and would otherwise leak from one test into
		// the next.
		PlayerPrefs.DeleteAll();
		MainMenuScriptNew.isSoundOff = false;
	}

	static void Do(params string[] lines) { foreach (var line in lines) Host.Do(line); }
	static bool Active(string name) => GameObject.Find(name) != null;
	static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static GameplayScript Game => UnityEngine.Object.FindObjectOfType<GameplayScript>();
	/// <summary>
	/// The argument is a regular expression counted over everything logged since the test began.
	/// </summary>
	int Logged(string text) => Regex.Matches(log.ToString(), text).Count;
	/// <summary>
	/// Counts the star children that are switched on; the Stars holder itself must be active for
	/// Find to reach it.
	/// </summary>
	static int StarsShown(int level) => Enumerable.Range(0, 3).Count(i => GameObject.Find("Stars" + level).transform.GetChild(i).gameObject.activeSelf);

	[Fact]
	public void SlideshowShowsOneImageEverySixSeconds() {
		Do("load MainMenu 1");
		// The sequence ends on img1 again, so after img4 the slideshow wraps around.
		foreach (var shown in new[] { 1, 2, 3, 4, 1 }) {
			Assert.Equal(new[] { "img" + shown }, new[] { "img1", "img2", "img3", "img4" }.Where(Active));
			Do("wait 6");
		}
	}

	[Fact]
	public void PoliceLightsFlashBlueThenRedInTurn() {
		Do("load Gameplay");
		var blue = Get<LensFlare>("BlueLight");
		var red = Get<LensFlare>("RedLight");
		var seen = "";
		// The lights are sampled every 0.1 s, which is 5 frames, for 2 s, and the expected pattern
		// repeats each second.
		for (int i = 0; i < 20; i++, Do("wait 0.1")) seen += blue.enabled ? "B" : red.enabled ? "R" : "-";
		Assert.Equal("B-B--R-R--B-B--R-R--", seen);
	}

	[Fact]
	public void SkyTurnsThreeDegreesPerSecond() {
		// The rotation is read after 1 s, so anything done on the first frame is left out; 2 s
		// later it must be 6 larger, to two decimals.
		Do("load Gameplay", "wait 1");
		var before = RenderSettings.skybox.GetFloat("_Rotation");
		Do("wait 2");
		Assert.Equal(before + 6, RenderSettings.skybox.GetFloat("_Rotation"), 2);
	}

	[Fact]
	public void LevelSelectionShowsLocksStarsAndTheSoundFlag() {
		PlayerPrefs.SetInt("totalLevels", 3);
		PlayerPrefs.SetInt("level1stars", 2);
		PlayerPrefs.SetInt("level2stars", 3);
		Do("load MainMenu 1", "click SoundButton", "load MainMenu 1");
		Assert.False(Active("sound"));
		// With totalLevels 3, levels 1 to 3 are open and levels 4 to 10 show a lock.
		Assert.Equal(new[] { 4, 5, 6, 7, 8, 9, 10 }, Enumerable.Range(1, 10).Where(i => Active("Lock" + i)));
		Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(1, 10).Where(i => Get<Button>("Level" + i + "Button").enabled));
		// Level 3 has no saved stars, so the GetInt default of 0 gives no stars.
		Assert.Equal(new[] { 2, 3, 0 }, new[] { 1, 2, 3 }.Select(StarsShown));
		Do("click Level4Button");
		// Level4Button is disabled, so the click only prints a note and CurrentLevel stays unset,
		// which the default of -1 shows.
		Assert.Equal(-1, PlayerPrefs.GetInt("CurrentLevel", -1));
		Do("click SoundButton", "load MainMenu 1");
		Assert.True(Active("sound"));
	}

	[Fact]
	public void PickingALevelOpensGameplayOnIt() {
		PlayerPrefs.SetInt("totalLevels", 2);
		Do("load MainMenu 1");
		var click = Get<AudioSource>("buttonclick");
		var disabled = GameObject.Find("buttondisabled4");
		// The loading screen is inactive at this point and Find cannot see it, so it is reached
		// through the script's field; the disabled button is also fetched before the click for the
		// same reason.
		var loading = UnityEngine.Object.FindObjectOfType<LevelSelectionScript>().loadingscreenscript.gameObject;
		Do("click Level2Button");
		Assert.True(click.isPlaying && loading.activeSelf && !disabled.activeSelf);
		Assert.Equal(1, Logged("Google interstitial"));
		Assert.Equal("Gameplay", Application.loadedLevelName);
		Assert.Equal("Level 2", Get<Text>("LevelText").text);
	}

	[Fact]
	public void BackReopensTheMenuAndSelectPlaysTheClick() {
		Do("load MainMenu 1", "click Select");
		Assert.True(Get<AudioSource>("buttonclick").isPlaying);
		var back = GameObject.Find("Back");
		Do("click Back");
		Assert.Equal("MainMenu 1", Application.loadedLevelName);
		// A different object proves that the scene was rebuilt rather than left in place.
		Assert.NotSame(back, GameObject.Find("Back"));
	}

	[Fact]
	public void ScrollSelectionSavesTheLevelAndOpensTheEnvironments() {
		Do("load MainMenu");
		var loading = Get<Image>("Loading");
		Do("click Level3Button");
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.True(loading.enabled);
		Assert.Equal("Environment Selection", Application.loadedLevelName);
		Do("load MainMenu");
		var back = GameObject.Find("Back");
		Do("click Back");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotSame(back, GameObject.Find("Back"));
	}

	[Theory]
	[InlineData(60f, 3)]
	[InlineData(59.9f, 2)]
	[InlineData(29.9f, 1)]
	[InlineData(0.9f, 0)]
	public void StarsFollowTheTimeLeft(float timeLeft, int stars) {
		// With thresholds of 60, 30 and 1, exactly 60 s left gives 3 stars, 59.9 gives 2, 29.9
		// gives 1, and 0.9 falls below 1 and gives 0.
		StarClass.SetStars(4, timeLeft, 60, 30, 1);
		Assert.Equal(stars, PlayerPrefs.GetInt("level4stars"));
	}

	/// <summary>
	/// The level index p is zero-based, the body takes mat[bodyMat] and mat[bodyMat + 1], and -1 in
	/// the last two columns means that counter was not set.
	/// </summary>
	[Theory]
	[InlineData(0, 0, 6, 90f, 60f, 30f, -1, -1)]
	[InlineData(3, 2, 7, 180f, 90f, 60f, 1, -1)]
	[InlineData(7, 4, 8, 420f, 180f, 120f, -1, 1)]
	public void EachLevelGetsItsOwnSetup(int p, int bodyMat, int trailMat, float time, float star1, float star2, int crates, int teleports) {
		// Setting both counters to -1 first shows which ones the level setup actually wrote.
		GameplayScript.cratecount = GameplayScript.countteleport = -1;
		PlayerPrefs.SetInt("CurrentLevel", p);
		Do("load Gameplay");
		var game = Game;
		var bike = game.Bike.transform;
		Assert.Equal(new[] { p }, Enumerable.Range(0, 10).Where(i => game.Levels[i].activeSelf));
		Assert.Equal("Level " + (p + 1), game.leveltext.text);
		Assert.Equal(new[] { game.mat[bodyMat], game.mat[bodyMat + 1] }, bike.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials);
		Assert.Same(game.mat[trailMat], bike.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials[0]);
		Assert.Equal(game.Levelballposition[p], bike.position);
		Assert.Equal((time, star1, star2, 1f), (game.LevelTime, game.star1, game.star2, game.star3));
		Assert.Equal((crates, teleports), (GameplayScript.cratecount, GameplayScript.countteleport));
	}

	[Fact]
	public void LevelOutsideTheTenKeepsTheInspectorTime() {
		// Index 10 lies past the ten levels, so no level is shown and the Inspector's 60 s stays.
		PlayerPrefs.SetInt("CurrentLevel", 10);
		Do("load Gameplay");
		Assert.Equal(60, Game.LevelTime);
		Assert.DoesNotContain(Game.Levels, level => level.activeSelf);
	}

	[Fact]
	public void CountdownRunsFromStartAndFailsTheRunOnceAtZero() {
		Do("load Gameplay", "wait 1");
		var clock = Get<Text>("TimeText");
		var music = Get<AudioSource>("GPSound");
		Assert.Equal("", clock.text);
		// With no saved level the index is 0 and the time 90 s, and the clock counts only from
		// Start: 90 - 24.5 = 65.5 shows "1 : 05", then 55.5 shows "0 : 55", and 60 s more passes
		// zero.
		Do("click Start", "wait 24.5");
		Assert.Equal("1 : 05", clock.text);
		Do("wait 10");
		Assert.Equal("0 : 55", clock.text);
		Assert.True(Active("Pause"));
		Do("wait 60");
		Assert.False(Active("Pause") || music.isPlaying);
		Assert.True(Get<AudioSource>("LevelFailsound").isPlaying && Game.GameFailDialog.activeSelf);
		// A single interstitial shows that the failure was handled only once, although the clock
		// stayed below zero on later frames.
		Assert.Equal(1, Logged("Google interstitial"));
	}

	[Fact]
	public void HammerFailsTheRunOnlyForTheBike() {
		Do("load Gameplay", "click Start");
		var camera = GameObject.Find("Camera");
		var failed = Get<Text>("LevelFailed");
		var wait = Get<Image>("please wait");
		// A coin hitting the hammer must change nothing; only the bike's touch fails the run.
		Engine.Touch(GameObject.Find("Coin1"), GameObject.Find("Hammer"));
		Do("wait 0.1");
		Assert.True(Active("Pause") && !failed.enabled);
		Do("touch Hammer", "wait 0.1");
		Assert.True(camera.GetComponent<CameraShake>().enabled && failed.enabled && !Active("Pause"));
		Assert.NotEqual(default(Vector3), camera.transform.position);
		// The shake and the failure text last under 2 s, the "please wait" image appears a second
		// later, and the fail dialog appears a second after that.
		Do("wait 2");
		Assert.False(camera.GetComponent<CameraShake>().enabled || failed.enabled || wait.enabled);
		Assert.Equal(default(Vector3), camera.transform.position);
		Assert.Equal(1, Logged("Google interstitial"));
		Do("wait 1");
		Assert.True(wait.enabled && !Game.GameFailDialog.activeSelf);
		Do("wait 1");
		Assert.True(Game.GameFailDialog.activeSelf);
	}

	[Fact]
	public void FinishSavesStarsAndUnlocksOnlyFromTheNewestLevel() {
		PlayerPrefs.SetInt("totalLevels", 2);
		PlayerPrefs.SetInt("CurrentLevel", 1);
		// Level index 1 is the newest open level when totalLevels is 2, so finishing it raises
		// totalLevels to 3 and CurrentLevel to 2; the reward is the 2 coins collected.
		Do("load Gameplay", "click Start", "touch Coin1", "touch Coin2", "wait 10", "touch Finish");
		Assert.False(Active("Coin1") || Active("Coin2"));
		Assert.True(Get<Text>("LevelEnd").enabled && Game.Bike.GetComponent<Rigidbody>().isKinematic);
		Do("wait 4");
		Assert.True(Game.GameCompleteDialog.activeSelf);
		Assert.Equal("2", Game.RewardText.text);
		Assert.Equal((3, 2, 3), (PlayerPrefs.GetInt("level2stars"), PlayerPrefs.GetInt("CurrentLevel"), PlayerPrefs.GetInt("totalLevels")));
		Do("load MainMenu 1");
		Assert.False(Active("Lock3"));
		Assert.True(Get<Button>("Level3Button").enabled);
		Assert.Equal(3, StarsShown(2));

		PlayerPrefs.SetInt("CurrentLevel", 0);
		// Level 0 finished with 3 s of its 90 s left: the run must not also fail, no coins give a
		// reward of "0", and since level 0 is not the newest, totalLevels stays at 3.
		Do("load Gameplay", "click Start", "wait 87", "touch Finish", "wait 4");
		Assert.False(Game.GameFailDialog.activeSelf || Get<AudioSource>("LevelFailsound").isPlaying);
		Assert.Equal("0", Game.RewardText.text);
		Assert.Equal((1, 3), (PlayerPrefs.GetInt("CurrentLevel"), PlayerPrefs.GetInt("totalLevels")));
	}

	[Fact]
	public void PauseHoldsTheClockUntilResume() {
		Do("load Gameplay", "click Start", "wait 10.5", "click Pause");
		var clock = Get<Text>("TimeText");
		var bike = Game.Bike.GetComponent<Rigidbody>();
		Assert.True(bike.isKinematic && Active("PauseDialog"));
		Assert.Equal(1, Logged("Unity ad shown"));
		Do("wait 5");
		// Level 0 gives 90 s, and 10.5 s gone leaves 79.5, shown as "1 : 19"; the 5 s paused do
		// not count, and 1 s after resuming 78.5 shows "1 : 18".
		Assert.Equal("1 : 19", clock.text);
		Do("click Resume", "wait 1");
		Assert.False(bike.isKinematic || Active("PauseDialog"));
		Assert.Equal("1 : 18", clock.text);
		Do("click Pause", "wait 0.9");
		// On the second pause the Chartboost ad is due between 0.9 s and 1.1 s after the click,
		// and AdCallNo has counted both pauses.
		Assert.Equal(0, Logged("Chartboost"));
		Do("wait 0.2");
		Assert.Equal(1, Logged("Chartboost interstitial shown"));
		Assert.Equal(2, PlayerPrefs.GetInt("AdCallNo"));
	}
}
