/*
 * Integration tests launch the game through Program.Start and drive it only with the player's
 * typed commands. They then check what the game printed, which named objects are active and what
 * PlayerPrefs holds. The constructor gives every test its own temporary PlayerPrefs file and
 * captures console output, and Play returns only the text written during its commands. Waits are
 * whole numbers of 0.125-second frames. Several tests call Program.Start again to relaunch in the
 * same process with the same stored preferences, which plays the part of reopening the app.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one game runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test launches the game as README says and drives it with the player's typed commands.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Five frames, the number the loading screen takes before the menu, build index 1, is loaded,
	/// as the first test traces: two frames reach 30%, three more load the menu.
	/// </summary>
	const string Menu = "wait 0.625";
	/// <summary>
	/// All console output of a test collects here; Play slices off only its new part.
	/// </summary>
	readonly StringWriter output = new();

	public GameTests()
	{
		// An empty temporary file reads as no stored keys, so each test starts like a first
		// launch.
		PlayerPrefs.path = Path.GetTempFileName();
		Console.SetOut(output);
		Program.Start();
	}

	/// <summary>
	/// Runs the lines and returns what the game printed meanwhile.
	/// </summary>
	string Play(params string[] lines)
	{
		// Length before the commands run, so the returned text holds only what they printed.
		int from = output.GetStringBuilder().Length;
		foreach (var line in lines)
			Program.Run(line);
		return output.ToString()[from..];
	}

	/// <summary>
	/// GameObject.Find sees only active objects, so this tells whether a panel is showing.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name) != null;

	[Fact]
	public void LoadingScreen_ShowsProgressThenLoadsTheMenuAtFirstLaunch()
	{
		// Two frames in, the loading progress has reached 0.3, shown both as the label and the
		// fill.
		var seen = Play("wait 0.25", "look");
		Assert.Contains("Percentage: Text \"30%\"", seen);
		Assert.Contains("Filler: Image fill 0.3", seen);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Play("wait 0.375");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Logo_TurnsAndOnlyItsButtonOpensTheMenu()
	{
		// A touch away from the logo's button turns the logo but leaves the loading scene in
		// place.
		Assert.Contains("Logo: rotation (0, 7.5, 0), SplashScreen", Play("touch 720 300", "wait 0.125", "look"));
		Assert.Equal(0, Application.loadedLevel);
		Play("touch 558.4 292.2", "wait 0.125");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SoundSetting_FirstLaunchIsOnAndAStoredOffIsRestored()
	{
		Play(Menu);
		Assert.True(Shown("SoundOn") && !Shown("SoundOff") && AudioListener.volume == 1);
		// Turning sound off sets the volume to 0 before the next button sound plays.
		Assert.Contains("plays buttonSound at volume 0", Play("click SoundON", "click Play"));
		Assert.True(Shown("SoundOff") && !Shown("SoundOn") && PlayerPrefs.GetFloat("SoundValue", -1) == 0);
		// Relaunch with the same prefs file, so the stored SoundValue of 0 must be restored.
		Program.Start();
		Play(Menu);
		Assert.True(Shown("SoundOff") && !Shown("SoundOn") && AudioListener.volume == 0);
		Play("click SoundOff");
		Assert.True(Shown("SoundOn") && AudioListener.volume == 1 && PlayerPrefs.GetFloat("SoundValue", -1) == 1);
	}

	[Fact]
	public void MenuButtons_OpenAndClosePanelsAndQuit()
	{
		// The outputs are added up so the five button clicks (Play, Back, Exit, RestartApp, QuitM)
		// can be counted at the end.
		var said = Play(Menu, "click Play");
		Assert.True(Shown("LevelSelection") && !Shown("MainMenu"));
		said += Play("click Back");
		Assert.True(Shown("MainMenu") && !Shown("LevelSelection"));
		said += Play("click Exit", "wait 1");
		Assert.True(Shown("ExitDialog") && !Shown("MainMenu"));
		Assert.Contains("Unity Ads video YOUR_ANDROID_UNITY_GAME_ID", said);
		said += Play("click RestartApp");
		Assert.True(Shown("MainMenu") && !Shown("ExitDialog"));
		said += Play("click QuitM");
		Assert.Contains("Yes", said);
		Assert.Contains("game quit", said);
		Assert.Equal(5, Regex.Matches(said, "plays buttonSound").Count);
	}

	[Theory]
	[InlineData("", "ExitDialog", "MainMenu")]
	[InlineData("click Exit", "MainMenu", "ExitDialog")]
	[InlineData("click Play", "MainMenu", "LevelSelection")]
	public void Escape_StepsBackFromEachPanel(string open, string shown, string hidden)
	{
		Assert.Contains("plays buttonSound", Play(Menu, open, "key escape"));
		Assert.True(Shown(shown) && !Shown(hidden));
	}

	[Theory]
	[InlineData("Android", "play.google.com/store/apps/developer?id=", "play.google.com/store/apps/details?id=com.example.game")]
	[InlineData("IPhonePlayer", "itunes.apple.com/us/developer/", "viewContentsUserReviews?id=123456789&")]
	public void StoreLinks_OpenThePlatformsPages(string platform, string more, string rate)
	{
		// Relaunches on the named platform, replacing the Android launch from the constructor.
		Program.Start(platform);
		// Only the "opens" lines are kept, in the order More then Rate.
		var opened = Play(Menu, "click More", "click Rate").Split('\n').Where(l => l.StartsWith("opens")).ToArray();
		Assert.Equal(2, opened.Length);
		Assert.Contains(more, opened[0]);
		Assert.Contains(rate, opened[1]);
	}

	[Fact]
	public void Locks_ClearedLevelsOpensTheLevelAfterThem()
	{
		// Stored before the menu loads, so the menu reads it at start: one cleared level opens
		// levels 1 and 2 and keeps lock 3.
		PlayerPrefs.SetInt("ClearedLevels", 1);
		Play(Menu);
		Assert.True(!Shown("Lock1") && !Shown("Lock2") && Shown("Lock3"));
	}

	[Fact]
	public void RoundClick_ALockedLevelStaysAndAnOpenOneLoadsThroughTheLoadingScreen()
	{
		PlayerPrefs.SetInt("ClearedLevels", 1);
		var locked = Play(Menu, "click Play", "click RoundClick 3", "wait 0.125");
		Assert.Contains("Locked3", locked);
		Assert.DoesNotContain("interstitial", locked);
		// SelectedLevel was never stored, so GetInt gives its default of 0.
		Assert.True(Application.loadedLevel == 1 && !Shown("Loading") && PlayerPrefs.GetInt("SelectedLevel") == 0);

		var open = Play("click RoundClick 2");
		Assert.Contains("interstitial YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID", open);
		Assert.Contains("banner hidden", open);
		Assert.True(Shown("Loading") && PlayerPrefs.GetInt("SelectedLevel") == 2);
		// One frame later the loading screen, build index 0, is loaded; selected level 2 then
		// leads to build index 3 after four more frames.
		Assert.Contains("DDD2\nLevel 3", Play("wait 0.125"));
		Assert.Equal(0, Application.loadedLevel);
		Play("wait 0.5");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void StartHunt_LoadsTheChosenLevelAndTheNextChapterSkipsTheMainMenu()
	{
		// Level 1 chosen from the main menu ends on build index 2.
		Assert.Contains("DDD1\nLevel 2", Play(Menu, "click StartHunt", "wait 0.625"));
		Assert.Equal(2, Application.loadedLevel);

		Program.Start();
		// Set after Start, which clears this flag, and before the menu's first frame reads it.
		MenuHandler.isNextChapterCalled = true;
		PlayerPrefs.SetInt("SelectedLevel", 2);
		Play(Menu);
		Assert.True(Shown("Menu") && !Shown("MainMenu") && MenuHandler.selectedDinoNumber == 2);
	}

	[Fact]
	public void Ads_InterstitialShowsOnceAtTheFirstPollAndTheExitVideoWaitsForUnityAds()
	{
		// Seven frames pass with no interstitial and no Unity Ads output yet; the eighth frame
		// brings both.
		var start = Play(Menu, "click Exit", "wait 0.875");
		Assert.Contains("banner YOUR_ANDROID_BANNER_AD_UNIT_ID created at BottomCenter", start);
		Assert.DoesNotContain("interstitial", start);
		Assert.DoesNotContain("Unity Ads", start);
		Assert.EndsWith("interstitial YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID\nUnity Ads initialized with YOUR_ANDROID_UNITY_GAME_ID\nUnity Ads video YOUR_ANDROID_UNITY_GAME_ID\n", Play("wait 0.125"));
		// Three more seconds bring no second interstitial, so it shows only once.
		Assert.DoesNotContain("interstitial", Play("click Play", "wait 3"));
		Program.Start("IPhonePlayer");
		Assert.Contains("Unity Ads initialized with YOUR_IOS_UNITY_GAME_ID", Play(Menu, "wait 1"));
	}

	[Fact]
	public void SoundEffects_PlayTheirClipsOnTheListener()
	{
		Play(Menu);
		// Each call prints the clip named after its field in the menu setup.
		foreach (var (method, clip) in new[] { ("Play_ExplosionSound", "BombExplosion"), ("Play_HitWithWallSound", "hitWithWall"), ("Play_arrowShootSound", "ArrowShootSound"), ("PlayMyDeathSound", "DeathSoundPlayer"), ("PlayPLayerHithSound", "playerHitsound"), ("Play_HammerThrowSound", "hammerThrow"), ("Play_EnemyHitSound", "enemyHitSound"), ("Play_SinglePunchHammer", "singlePunchHammer") })
			Assert.Equal($"plays {clip} at volume 1\n", Play("click " + method));
		// Either of the two enemy death clips may play, so the pattern accepts both.
		Assert.Matches("^Enemy Deah Sound is playing\nplays enemyDeathSound[12] at volume 1\n$", Play("click Play_EnemyDeathSound"));
		Assert.Equal("audio stopped\n", Play("click StopTypeWriterSound"));
	}

	[Fact]
	public void SoundPlayer_TheNewMenuInstanceTakesOverWhenTheMenuLoadsAgain()
	{
		// The level is entered and then left again, so the menu scene and its SoundPlayer are
		// built anew.
		Play(Menu, "click RoundClick 1", "wait 0.125", "touch 600 320", "wait 0.125");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Same(GameObject.Find("SoundPlayer").GetComponent<SoundPlayerScript>(), SoundPlayerScript.instance);
		Assert.Contains("plays buttonSound", Play("click Play"));
	}

	[Fact]
	public void LevelCamera_FacesTheBallAndTheCKeyHidesAndShowsIt()
	{
		// Runs the lines plus look and returns only the camera's line.
		string Camera(params string[] lines) => Play(lines.Append("look").ToArray()).Split('\n').Single(l => l.StartsWith("Camera:"));
		Play(Menu, "click RoundClick 1", "wait 2", "click setBall Ball");
		// From the origin to the ball at (3, 5, 4) the level distance is 5, so pitch is -atan2(5,
		// 5) = -45 degrees and yaw is atan2(3, 4) = 36.87 degrees.
		Assert.Equal("Camera: rotation (-45, 36.87, 0), Camera viewport (0, 0, 1, 1), CameraScript", Camera("wait 0.25"));
		// Each c key press toggles the viewport between empty and full.
		Assert.Contains("(0, 0, 0, 0)", Camera("key c"));
		Assert.Contains("(0, 0, 1, 1)", Camera("key c"));
		Assert.Contains("(0, 0, 0, 0)", Camera("click Hide"));
		Assert.Contains("(0, 0, 1, 1)", Camera("click Display"));
		Assert.Contains("(0, 0, 0, 0)", Camera("key c", "click Display"));
	}
}
