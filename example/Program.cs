// The game's start. It plays the Unity engine's part: the scenes in build order, and the player's
// device, one typed command a line (wait SECONDS, key NAME, touch X Y, click METHOD [OBJECT], look).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Starts the game once, then feeds standard input to Run line by line until the input ends or
	/// the game has quit.
	/// </summary>
	public static void Main(string[] args)
	{
		Start(args);
		// Engine.quit is tested before each read, so after Application.Quit no further line is
		// read.
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
			Run(line);
	}

	/// <summary>
	/// Launches the game, on Android or on the platform that args names.
	/// </summary>
	public static void Start(params string[] args)
	{
		// Typed numbers are parsed, and printed numbers formatted, with dots whatever the
		// machine's locale, so "wait 0.625" means the same everywhere.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The first argument must be a RuntimePlatform name such as IPhonePlayer; Enum.Parse
		// throws on any other text.
		Application.platform = args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0]) : RuntimePlatform.Android;
		Application.identifier = "com.example.game";
		// These static flags and ad ids outlive a scene, so they are cleared here to let a second
		// Start in the same process begin like a fresh install.
		SplashScript.isMenuShown = MenuHandler.isNextChapterCalled = false;
		AdMob.interstitial = Advertisement.gameId = null;
		// Build indices: 0 is the loading screen, 1 the menu, and 2 to 4 three levels built by the
		// same Level method.
		Engine.Launch(LoadingScreen, Menu, Level, Level, Level);
	}

	public static void Run(string line)
	{
		// A blank line gives no words, so FirstOrDefault returns null and no case runs; unknown
		// commands are ignored the same way.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "wait":
				// The seconds become a rounded number of frames: with the 0.125 step, wait 0.625
				// runs 5 frames and wait 0.1 runs 1.
				for (int n = (int)Math.Round(float.Parse(words[1]) / Time.deltaTime); n > 0; n--)
					Engine.Frame();
				break;
			case "key":
				// The key exists for exactly one frame and is cleared afterwards, so scripts see a
				// single press.
				Input.key = words[1];
				Engine.Frame();
				Input.key = null;
				break;
			case "touch":
				// The touch is held for one frame only, like the key above.
				Input.touch = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				Engine.Frame();
				Input.touch = null;
				break;
			case "click":
				// Each word after the method name is looked up among active objects, giving null
				// when none matches. Every active behaviour with a public method of that name and
				// that many GameObject parameters has it invoked. Behaviours without one are
				// skipped. "click RoundClick 3" passes the object named 3.
				var args = words.Skip(2).Select(GameObject.Find).ToArray();
				foreach (var b in Engine.Behaviours())
					b.GetType().GetMethod(words[1], args.Select(a => typeof(GameObject)).ToArray())?.Invoke(b, args);
				break;
			case "look":
				Console.WriteLine("scene " + Application.loadedLevel);
				// Only active objects are listed, and a Transform only once it is rotated, so an
				// unrotated object prints just its other components.
				foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
					Console.WriteLine(o.name + ": " + string.Join(", ", o.components.Where(c => c != o.transform || o.transform.eulerAngles != default)));
				break;
		}
	}

	static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	/// <summary>
	/// Starts inactive, so GameObject.Find and look skip it until a script activates it.
	/// </summary>
	static GameObject Hidden(string name)
	{
		var o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	static void LoadingScreen()
	{
		var splash = Add<SplashScript>("Splash");
		splash.filler = Add<Image>("Filler");
		splash.percentageLabel = Add<Text>("Percentage");
		// Build indices of the three Level scenes.
		splash.sceneNumberNeedToLoad = new[] { 2, 3, 4 };
		Add<SplashScreen>("Logo");
	}

	static void Menu()
	{
		var menu = Add<MenuHandler>("Menu");
		// The array is created and assigned in one step; locks keeps a reference so the loop below
		// can fill it.
		var locks = menu.gameObject.AddComponent<LockerUnlocker>().allLocks = new GameObject[3];
		menu.MainMenuButtonPanel = new GameObject("MainMenu");
		menu.ExitDialogPanel = Hidden("ExitDialog");
		menu.LevelSelectionPanel = Hidden("LevelSelection");
		menu.spLoading = Hidden("Loading");
		menu.SoundOnBtn = new GameObject("SoundOn");
		menu.SoundOffBtn = new GameObject("SoundOff");
		menu.AppleAppId = "123456789";
		for (int i = 0; i < locks.Length; i++)
		{
			// Objects named 1 to 3 exist so that click RoundClick N has an object to pass.
			new GameObject((i + 1).ToString());
			locks[i] = new GameObject("Lock" + (i + 1));
		}
		var sound = Add<SoundPlayerScript>("SoundPlayer");
		sound.listnerr = Add<AudioSource>("Listener").gameObject;
		// Each public AudioClip field gets a clip named after the field, so the console shows
		// which field a sound came from.
		foreach (var field in typeof(SoundPlayerScript).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			field.SetValue(sound, new AudioClip { name = field.Name });
		// Set apart because this field is an array, which the AudioClip filter above skips.
		sound.enemyDeathSounds = new[] { new AudioClip { name = "enemyDeathSound1" }, new AudioClip { name = "enemyDeathSound2" } };
		Add<UnityAdsHandler>("UnityAds");
	}

	static void Level()
	{
		// The camera stays at the origin, so the ball sits 3 across, 5 up and 4 ahead of it.
		new GameObject("Ball").transform.position = new Vector3(3, 5, 4);
		Add<Camera>("Camera").gameObject.AddComponent<CameraScript>();
	}
}
