using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsHandler : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}


	void Start()
	{
		// Delays initialization by one second after this object starts.
		Invoke ("InitializeUnityAd",1);
	}
	void InitializeUnityAd()
	{
		
		// Each platform starts with its own game ID.
		Advertisement.Initialize (Application.platform == RuntimePlatform.IPhonePlayer ? UtilityClass.IOS_UnityID : UtilityClass.android_UnityID);
	}
}
