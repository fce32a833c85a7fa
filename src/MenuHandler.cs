/*
 * Drives the main menu by switching between the main-button, exit-dialog and level-selection
 * panels from button callbacks and the Escape key. It keeps the sound setting in PlayerPrefs under
 * SoundValue. Start takes the lock objects from the LockerUnlocker on the same GameObject, so that
 * component must be present, and RoundClick uses them to refuse locked levels. A chosen level is
 * saved as SelectedLevel before scene 0 loads. Interstitial and banner ads are requested on start,
 * and a Unity ad is shown whenever the exit dialog opens.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class MenuHandler : MonoBehaviour
{
	public GameObject MainMenuButtonPanel;
	public GameObject ExitDialogPanel;
	public GameObject LevelSelectionPanel;
	public GameObject SoundOnBtn;
	public GameObject SoundOffBtn;
	public GameObject spLoading;
	public GameObject myAudioSource;
	public string AppleAppId;


	public enum ModesName
	{
		DareMode=0,BountyHuntMode
	}

	public static ModesName modeType;
	public static int selectedDinoNumber=1;
	private LockerUnlocker lockerObj;
	private GameObject[] allLocksDareHunt;
	/// <summary>
	/// When true, Start hides the main buttons and restores the last saved SelectedLevel.
	/// </summary>
	public static bool isNextChapterCalled;

	void Awake()
	{
	 	// A default of 1 means the first run starts with sound on; only an exact 1 or 0 changes
	 	// which sound button is shown.
	 	float SoundValue=PlayerPrefs.GetFloat("SoundValue",1);


		if (SoundValue==1) 
		{
			SoundOnBtn.SetActive(true);
			SoundOffBtn.SetActive(false);
			AudioListener.volume=1;
		} 
		else if (SoundValue==0) 
		{
			SoundOnBtn.SetActive(false);
			SoundOffBtn.SetActive(true);
			AudioListener.volume=0;
		}
		// This runs last, so the stored value sets the final volume in every case.
		AudioListener.volume=SoundValue;
	}

	void Start ()
	{
		// Reset on each menu load, then overwritten below when isNextChapterCalled is set.
		selectedDinoNumber=1;
		SplashScript.isMenuShown=true;

		lockerObj=GetComponent<LockerUnlocker>();
		allLocksDareHunt=lockerObj.allLocks;

		if(isNextChapterCalled)
		{
			MainMenuButtonPanel.SetActive(false);


			selectedDinoNumber=PlayerPrefs.GetInt("SelectedLevel",1);
		}

			//AdMob Code

		AdMob.requestInterstital(UtilityClass.android_Interstitial_ID,UtilityClass.IOS_Interstitial_ID);
		AdMob.createBanner (UtilityClass.IOS_banner_ID, UtilityClass.android_banner_ID, AdMobBanner.Banner, AdMobLocation.BottomCenter);
		// Polls once per second, starting after one second, until an interstitial is shown.
		InvokeRepeating("ShowAdNow",1f,1f);
	}


	/// <summary>
	/// Requests another interstitial on each tick while none is ready, and CancelInvoke ends the
	/// polling once one is displayed.
	/// </summary>
	void ShowAdNow()
	{
		if (AdMob.isInterstitalReady()) 
		{
			AdMob.displayInterstital();
			CancelInvoke("ShowAdNow");
		} 
		else 
		{
			AdMob.requestInterstital(UtilityClass.android_Interstitial_ID,UtilityClass.IOS_Interstitial_ID);
		}
	}


	void Update ()
	{
		// Escape steps back one level: the main buttons open the exit dialog, while the exit
		// dialog or level selection returns to the main buttons.
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			SoundPlayerScript.instance.PlayButtonClickSound();
			if (MainMenuButtonPanel.activeInHierarchy) 
			{
				StartCoroutine(ShowUnityAds());
				MainMenuButtonPanel.SetActive(false);
				ExitDialogPanel.SetActive(true);
			} 
			else if (ExitDialogPanel.activeInHierarchy)
			{
				MainMenuButtonPanel.SetActive(true);
				ExitDialogPanel.SetActive(false);
			}
			else if(LevelSelectionPanel.activeInHierarchy)
			{
				MainMenuButtonPanel.SetActive(true);
				LevelSelectionPanel.SetActive(false);
			}
		}
	}

	public void Back()
	{
		SoundPlayerScript.instance.PlayButtonClickSound();
		if (LevelSelectionPanel.activeInHierarchy)
		{
			MainMenuButtonPanel.SetActive(true);
			LevelSelectionPanel.SetActive(false);
		}
	}

	public void Exit()
	{
		SoundPlayerScript.instance.PlayButtonClickSound();
		StartCoroutine(ShowUnityAds());
		MainMenuButtonPanel.SetActive(false);
		ExitDialogPanel.SetActive(true);
	}

	public void More()
	{
		SoundPlayerScript.instance.PlayButtonClickSound();
		if(Application.platform== RuntimePlatform.Android)
		{
		  Application.OpenURL ("https://play.google.com/store/apps/developer?id=example+studio");
		}
		else if (Application.platform== RuntimePlatform.IPhonePlayer) 
		{
			  Application.OpenURL ("https://itunes.apple.com/us/developer/example-studio/id000000000");
		}
	}

	public void Rate()
	{
		SoundPlayerScript.instance.PlayButtonClickSound();
		if(Application.platform== RuntimePlatform.Android)
		{
			Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.identifier);
		}
		else if (Application.platform== RuntimePlatform.IPhonePlayer) 
		{
			// iOS specific code
			Application.OpenURL("http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id="
			                    + AppleAppId + "&pageNumber=0&sortOrdering=2&type=Purple+Software&mt=8");
		}
	}

	public void Play()
	{
		print("Play");
		AdMob.requestInterstital(UtilityClass.android_Interstitial_ID,UtilityClass.IOS_Interstitial_ID);
		SoundPlayerScript.instance.PlayButtonClickSound();
		MainMenuButtonPanel.SetActive(false);
		LevelSelectionPanel.SetActive(true);
	}
	/// <summary>
	/// Switches sound off by storing 0, so the next Awake starts muted, and shows the off button.
	/// </summary>
	public void SoundON()
	{
			SoundOnBtn.SetActive(false);
			SoundOffBtn.SetActive(true);
			PlayerPrefs.SetFloat("SoundValue",0);
			AudioListener.volume=0;
	}
	/// <summary>
	/// Switches sound back on and stores 1 for the next Awake.
	/// </summary>
	public void SoundOff()
	{
			SoundOnBtn.SetActive(true);
			SoundOffBtn.SetActive(false);

			PlayerPrefs.SetFloat("SoundValue",1);
			AudioListener.volume=1;
	}

	public void QuitM()
	{
		print("Yes");
		SoundPlayerScript.instance.PlayButtonClickSound();
		Application.Quit();
	}

	public void RestartApp()
	{
		SoundPlayerScript.instance.PlayButtonClickSound();
		MainMenuButtonPanel.SetActive(true);
		ExitDialogPanel.SetActive(false);
	}

	/// <summary>
	/// The button's GameObject name must parse as an integer level number. Level n is checked
	/// against allLocks[n-1], so a button named 3 is playable only while allLocks[2] is inactive.
	/// </summary>
	public void RoundClick(GameObject g)
	{
		SoundPlayerScript.instance.PlayButtonClickSound();
		int nameLevelNo=int.Parse(g.name);

		if(!allLocksDareHunt[nameLevelNo-1].activeInHierarchy)
		{
			selectedDinoNumber=nameLevelNo;

			PlayerPrefs.SetInt("SelectedLevel",selectedDinoNumber);

			AdMob.displayInterstital();
			AdMob.hideBanner(true);
			spLoading.SetActive(true);
			// Always loads scene index 0; the chosen level reaches that scene only through the
			// SelectedLevel pref.
			Application.LoadLevel(0);

		}
		else
		{
			print("Locked"+nameLevelNo);
		}
	}

	/// <summary>
	/// Saves whatever selectedDinoNumber holds and loads scene 0, with no lock check.
	/// </summary>
	public void StartHunt()
	{
		SoundPlayerScript.instance.PlayButtonClickSound();
		AdMob.displayInterstital();
		print(selectedDinoNumber);

		PlayerPrefs.SetInt("SelectedLevel",selectedDinoNumber);

		Application.LoadLevel(0);
	}

	/// <summary>
	/// Waits one frame at a time until Unity Ads is ready, then shows a single ad; it keeps waiting
	/// as long as no ad becomes ready.
	/// </summary>
	IEnumerator ShowUnityAds()
	{
		while(!Advertisement.IsReady())
		{
			yield return null;
		}
		Advertisement.Show();
	}
}
