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
		
		// Only the Android game ID is used here, whatever the platform.
		Advertisement.Initialize (UtilityClass.android_UnityID);
	}
}
