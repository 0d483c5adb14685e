/*
 * Shows challenge numChallenge's saved time from PlayerPrefs as m:ss, or --:-- if none is saved.
 */
using UnityEngine;

public class BotonChallenges : MonoBehaviour {

	public int numChallenge = 1;
	private UnityEngine.UI.Text texto;

	// Use this for initialization
	void Awake () {
		string s = "--:--";
		int t = PlayerPrefs.GetInt("challenge"+numChallenge) ;
		texto = GetComponent<UnityEngine.UI.Text>();

		// A stored 0 counts as no time; 125 seconds shows as 2:05.
		if (t != 0) {
			s = t/60 + "";
			s = s + ":" + (t%60).ToString("00");
		}
		texto.text = s;
	}
}
