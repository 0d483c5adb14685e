/*
 * Static flags in PlayerPrefs recording whether in-app data was read, ads were removed and the
 * first extra level pack was bought.
 */
using UnityEngine;

public class Preferences {

	/// <summary>
	/// Each getter is true only when its key holds exactly 1, and the setters only ever write 1.
	/// </summary>
	public static bool getReadedInApps(){

		if(PlayerPrefs.GetInt("INAPP_READED",0)==1){
			return true;
		}

		return false;
	}


	public static void  setReadedInApps(){
		PlayerPrefs.SetInt("INAPP_READED",1);
	}

	public static bool getPurchaseAds(){

		if(PlayerPrefs.GetInt("REMOVE_ADS",0)==1){
			return true;
		}

		return false;
	}

	public static void  setPurchaseAds(){
		PlayerPrefs.SetInt("REMOVE_ADS",1);
	}

	public static bool getPurchaseExtraLevels1(){

		if(PlayerPrefs.GetInt("EXTRA_LEVELS_1",0)==1){
			return true;
		}

		return false;
	}

	public static void  setPurchaseExtraLevels1(){
		PlayerPrefs.SetInt("EXTRA_LEVELS_1",1);
	}



}
