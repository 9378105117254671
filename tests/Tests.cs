/*
 * Tests that drive the host one frame at a time and check what it exposes afterwards: the open
 * scene, shown objects, pressable level buttons, audio state, stored prefs and console text. The
 * base class clears the shared static state and captures console output before each test. Send
 * feeds lines through Host.Frame, just as Main does with standard input. One class checks that
 * each control does its job; the other checks the boundaries and the order of calls.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-ins keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test opens a scene and sends lines through the start, as a player would.
public abstract class HostTest {
	/// <summary>
	/// Holds every Console write made since this test began, so checks on ad, analytics and OpenURL
	/// lines see only this test's output.
	/// </summary>
	protected readonly StringWriter output = new StringWriter();

	protected HostTest(){
		// Prefs, audio and the quit flag would otherwise carry over from the previous test,
		// because they live in static fields.
		PlayerPrefs.DeleteAll();
		AudioListener.pause = false;
		AudioListener.volume = 1f;
		Application.quitAsked = false;
		Console.SetOut(output);
	}

	/// <summary>
	/// Frame runs Update after each line and opens any scene the line asked for, so lines after a
	/// scene load go to the new scene's script.
	/// </summary>
	protected static void Send(params string[] lines){
		foreach (string line in lines) {
			Host.Frame(line);
		}
	}
}

public class Jobs : HostTest {

	[Fact]
	public void MainMenuOpensWithStoredChoices(){
		// Stored before Open, because Awake and Start read them while the scene opens.
		PlayerPrefs.SetInt("Controls", 1);
		PlayerPrefs.SetInt("audio", 1);
		Host.Open("Main");
		Menu menu = (Menu)Host.script;
		Assert.Contains("AdmobAd: interstitial loaded (True)", output.ToString());
		Assert.Contains("screen logged Main", output.ToString());
		Assert.True(menu.keysImage.activeSelf);
		Assert.False(menu.steeringImage.activeSelf);
		Assert.True(AudioListener.pause);
		Assert.Equal(0f, AudioListener.volume);
		// Shown lists active objects in the order Make created them, which is the order of the
		// script's public fields.
		Assert.Equal(new[] { "settingBtn", "keysImage" }, Host.Shown());
	}

	[Fact]
	public void PlayShowsAdAndLoadsModeSelection(){
		Host.Open("Main");
		Menu menu = (Menu)Host.script;
		Send("Play");
		string text = output.ToString();
		Assert.True(menu.loading.gameObject.activeSelf);
		Assert.Equal("Mode Selection", Host.scene);
		// The interstitial must be printed as shown before the reload request with False is
		// printed.
		Assert.True(text.IndexOf("interstitial shown") < text.IndexOf("interstitial loaded (False)"));
	}

	[Fact]
	public void SoundOnMutesAndSoundOffUnmutes(){
		Host.Open("Main");
		Send("SoundOn");
		Assert.Equal(1, PlayerPrefs.GetInt("audio"));
		Assert.True(AudioListener.pause);
		Assert.DoesNotContain("soundOn", Host.Shown());
		Send("SoundOff");
		Assert.Equal(0, PlayerPrefs.GetInt("audio"));
		Assert.False(AudioListener.pause);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Contains("soundOn", Host.Shown());
	}

	[Fact]
	public void ControlButtonsStoreChoiceAndShowImage(){
		Host.Open("Main");
		Send("KeysButtonClick");
		Assert.Equal(1, PlayerPrefs.GetInt("Controls"));
		Assert.Contains("keysImage", Host.Shown());
		Assert.DoesNotContain("steeringImage", Host.Shown());
		Send("SteeringButtonClick");
		Assert.Equal(0, PlayerPrefs.GetInt("Controls"));
		Assert.Contains("steeringImage", Host.Shown());
		Assert.DoesNotContain("keysImage", Host.Shown());
	}

	[Fact]
	public void SettingsPanelOpensAndCloses(){
		Host.Open("Main");
		Send("SettingButton");
		Assert.Contains("settingPanel", Host.Shown());
		Assert.DoesNotContain("settingBtn", Host.Shown());
		Send("CloseSetting");
		Assert.DoesNotContain("settingPanel", Host.Shown());
		Assert.Contains("settingBtn", Host.Shown());
	}

	[Fact]
	public void EscapeAsksToQuit(){
		Host.Open("Main");
		Send("Escape");
		Assert.Contains("quit", Host.Shown());
		Send("QuitNo");
		Assert.DoesNotContain("quit", Host.Shown());
		Send("QuitYes");
		Assert.True(Application.quitAsked);
	}

	[Fact]
	public void LinksOpenTheirAddresses(){
		Host.Open("Main");
		Send("MoreGames", "Fb", "RateUs", "YouTube");
		Assert.Equal(new[] {
			"OpenURL https://play.google.com/store/apps/developer?id=ExampleStudio",
			"OpenURL http://www.facebook.com/examplestudiogames",
			"OpenURL https://play.google.com/store/apps/details?id=com.example.citydriver",
			"OpenURL https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID" },
			output.ToString().Split(Environment.NewLine).Where(l => l.StartsWith("OpenURL")));
	}

	[Fact]
	public void ModeChoiceStoresModeAndLoadsNextScene(){
		// Each mode's index is the value expected under "Mode", paired with the scene it loads.
		// The scene is reopened on each pass because the previous pass left a different scene
		// open.
		var modes = new[] { ("MoneyCollector", "VehicleSelection"), ("PackageDelivery", "LevelSelection"), ("PoliceEscape", "VehicleSelection") };
		for (int mode = 0; mode < modes.Length; mode++) {
			Host.Open("Mode Selection");
			ModeSelectionScript script = (ModeSelectionScript)Host.script;
			Send(modes[mode].Item1);
			Assert.True(script.loading.activeSelf);
			Assert.Equal(mode, PlayerPrefs.GetInt("Mode"));
			Assert.Equal(modes[mode].Item2, Host.scene);
		}
		Assert.Contains("screen logged Mode Selection", output.ToString());
		Host.Open("Mode Selection");
		Send("Back");
		Assert.Equal("Main", Host.scene);
	}

	[Fact]
	public void LevelGridShowsStoredModeAndUnlockedButtons(){
		// Mode 2 with three P levels unlocked: the two other counts are expected to be seeded to
		// 1. Only the E grid stays visible.
		PlayerPrefs.SetInt("Mode", 2);
		PlayerPrefs.SetInt("PUnlockedLevel", 3);
		Host.Open("LevelSelection");
		Assert.Contains("screen logged LevelSelection", output.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal(3, PlayerPrefs.GetInt("PUnlockedLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("EUnlockedLevel"));
		// Pressable follows the order the buttons were made: each grid in field order, then levels
		// 1 to 10. A grid named "Plevels" yields the names PLevel1 and up.
		Assert.Equal(new[] { "Level1", "PLevel1", "PLevel2", "PLevel3", "ELevel1" }, Host.Pressable());
		Assert.Equal(new[] { "Elevels" }, Host.Shown().Where(n => n.EndsWith("levels")));
		// An empty line runs only Update, which shows the grid is refreshed from prefs on every
		// frame.
		PlayerPrefs.SetInt("UnlockedLevel", 2);
		Send("");
		Assert.Contains("Level2", Host.Pressable());
	}

	[Fact]
	public void UnlockRaisesCountAndShowsVideoAd(){
		PlayerPrefs.SetInt("Mode", 1);
		Host.Open("LevelSelection");
		Send("LevelUnlockAddP");
		Assert.Equal(2, PlayerPrefs.GetInt("PUnlockedLevel"));
		Assert.Contains("video ad shown", output.ToString());
		Assert.Contains("PLevel2", Host.Pressable());
	}

	[Fact]
	public void LevelClickStoresLevelAndLoadsIt(){
		Host.Open("LevelSelection");
		LevelSelection script = (LevelSelection)Host.script;
		// Frame splits the line at the first space, so LevelClick receives "PLevel3" as its single
		// argument.
		Send("LevelClick PLevel3");
		Assert.Equal(3, PlayerPrefs.GetInt("PCurentLevels"));
		Assert.Equal("PLevel3", PlayerPrefs.GetString("loadLevel"));
		Assert.True(script.loading.gameObject.activeSelf);
		Assert.Equal("PLevel3", Host.scene);
	}

	[Fact]
	public void BackButtonAndEscapeLoadVehicleSelection(){
		foreach (string line in new[] { "BackButton", "Escape" }) {
			Host.Open("LevelSelection");
			LevelSelection script = (LevelSelection)Host.script;
			Send(line);
			Assert.True(script.loading.gameObject.activeSelf);
			Assert.Equal("VehicleSelection", Host.scene);
		}
	}

	[Fact]
	public void DrivingButtonsWriteWhileHeld(){
		PlayerPrefs.SetFloat("Race", 1);
		PlayerPrefs.SetFloat("Boost", 1);
		Host.Open("Level1");
		// Opening a level scene is expected to reset both values to 0, even though they were 1
		// before.
		Assert.Equal(0f, PlayerPrefs.GetFloat("Race"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("Boost"));
		var buttons = new[] { ("Up", "Race", 1f), ("Down", "Race", -1f), ("Left", "steer", -1f), ("Right", "steer", 1f), ("Break", "Break", 1f), ("Boost", "Boost", 1f) };
		foreach (var (button, key, value) in buttons) {
			// The empty second line runs one more Update while the button is held, and the value
			// must survive that frame.
			Send("OnPointerDown_" + button, "");
			Assert.Equal(value, PlayerPrefs.GetFloat(key));
			Send("OnPointerUp_" + button);
			Assert.Equal(0f, PlayerPrefs.GetFloat(key));
		}
	}
}

public class Rules : HostTest {

	[Fact]
	public void ModeUnlocksActOnlyInTheirMode(){
		Host.Open("LevelSelection");
		// With no stored Mode, GetInt gives 0. Only the unprefixed unlock counts, so UnlockedLevel
		// goes from 1 to 2.
		Send("LevelUnlockAddP", "LevelUnlockAddE", "LevelUnlockAdd");
		Assert.Equal(1, PlayerPrefs.GetInt("PUnlockedLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("EUnlockedLevel"));
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
		PlayerPrefs.SetInt("Mode", 2);
		Send("LevelUnlockAddE", "LevelUnlockAdd");
		Assert.Equal(2, PlayerPrefs.GetInt("EUnlockedLevel"));
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
	}

	[Fact]
	public void UnlockButtonHidesAtTen(){
		// Starting at 9, one unlock reaches 10. At that point the unprefixed unlock button hides,
		// while the P one stays shown.
		PlayerPrefs.SetInt("UnlockedLevel", 9);
		Host.Open("LevelSelection");
		Send("");
		Assert.Contains("unlockaddbutton", Host.Shown());
		Send("LevelUnlockAdd");
		Assert.DoesNotContain("unlockaddbutton", Host.Shown());
		Assert.Contains("unlockaddbuttonP", Host.Shown());
		Assert.Contains("Level10", Host.Pressable());
	}

	[Fact]
	public void EachLevelPrefixStoresItsOwnKey(){
		// Each name prefix maps to its own key. DeleteAll before each pass makes sure only that
		// one key ends in CurentLevels.
		foreach (var (level, key) in new[] { ("Level3", "CurentLevels"), ("ELevel3", "ECurentLevels") }) {
			PlayerPrefs.DeleteAll();
			Host.Open("LevelSelection");
			Send("LevelClick " + level);
			Assert.Equal(3, PlayerPrefs.GetInt(key));
			Assert.Equal(new[] { key }, PlayerPrefs.stored.Keys.Where(k => k.EndsWith("CurentLevels")));
		}
		PlayerPrefs.DeleteAll();
		Host.Open("LevelSelection");
		// A name with no known prefix stores no level number but is still loaded as a scene.
		Send("LevelClick Bonus");
		Assert.DoesNotContain(PlayerPrefs.stored.Keys, k => k.EndsWith("CurentLevels"));
		Assert.Equal("Bonus", Host.scene);
	}

	[Fact]
	public void SoundButtonsChangeNothingTwice(){
		Host.Open("Main");
		// SoundOff while the sound is already on writes no pref and leaves the volume at 1.
		Send("SoundOff");
		Assert.Empty(PlayerPrefs.stored);
		Assert.Equal(1f, AudioListener.volume);
		Send("SoundOn");
		// Pause is cleared directly, so the second SoundOn can only show that a repeat press
		// changes nothing.
		AudioListener.pause = false;
		Send("SoundOn");
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void OtherControlsValueLeavesBothImages(){
		// A value of 2 matches neither choice, so both images stay active, as Make created them.
		PlayerPrefs.SetInt("Controls", 2);
		Host.Open("Main");
		Assert.Contains("steeringImage", Host.Shown());
		Assert.Contains("keysImage", Host.Shown());
	}

	[Fact]
	public void LaterDrivingCallWins(){
		Host.Open("Level1");
		// Each press overwrites the same key, so Down after Up leaves -1. Break is expected to
		// zero Race as well.
		Send("OnPointerDown_Up", "OnPointerDown_Down");
		Assert.Equal(-1f, PlayerPrefs.GetFloat("Race"));
		Send("OnPointerDown_Break");
		Assert.Equal(0f, PlayerPrefs.GetFloat("Race"));
		Send("OnPointerDown_Left", "OnPointerDown_Right");
		Assert.Equal(1f, PlayerPrefs.GetFloat("steer"));
	}
}
