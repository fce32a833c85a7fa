/*
 * Holds static ad identifier strings (banner, interstitial and Unity game IDs) for Android and
 * iOS.
 */
using UnityEngine;

public class UtilityClass  {



	public static string android_banner_ID="YOUR_ANDROID_BANNER_AD_UNIT_ID";
	public static string android_Interstitial_ID="YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
	public static string IOS_banner_ID="YOUR_IOS_BANNER_AD_UNIT_ID";
	public static string IOS_Interstitial_ID="YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";

	/// <summary>
	/// The ad initializer chooses between these two by whether the app runs on iPhone.
	/// </summary>
	public static string android_UnityID="YOUR_ANDROID_UNITY_GAME_ID";
	public static string IOS_UnityID="YOUR_IOS_UNITY_GAME_ID";

}
