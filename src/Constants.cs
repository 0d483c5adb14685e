/*
 * Static store-billing constants: an Android public key string, plus matching product id lists for
 * Android and iOS.
 */
using UnityEngine;

public class Constants{
	public const string PUBLIC_KEY_ANDROID="YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	public static string[] androidSkus = new string[] {
		"coins_10","remove_ads","pack_chalenges_1"
	};
	public static string[] iosProductIds = new string[] {
		"coins_10","remove_ads","pack_chalenges_1"
	};
}
