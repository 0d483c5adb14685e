/*
 * Builds the level-selection scroll view from saved progress in Start. Keys "1" to "120" in
 * PlayerPrefs are read as four blocks of 30. Each block's total goes into one of tmon1 to tmon4,
 * and its mon object is hidden when the block is complete. The last non-zero key found by a scan
 * then sets the content height and which next objects are hidden. The content is then scrolled to
 * EstadoJuego.estadoJuego.numPantalla, or, when that is -1, to that last key.
 */
using UnityEngine;
using UnityEngine.UI;

public class PosScrollScript : MonoBehaviour {



	public RectTransform scroll;
	public GameObject next1;
	public GameObject next2;
	public GameObject next3;
	public GameObject mon1;
	public GameObject mon2;
	public GameObject mon3;
	public GameObject mon4;
	public Text tmon1;
	public Text tmon2;
	public Text tmon3;
	public Text tmon4;

	// Use this for initialization
	void Start () {
		int miInt = 0;
		bool monumento = true;
		int starsMonumento = 0;

		// Missing keys read as 0. A stored value v above 1 adds v-1 to the total, so 3 adds 2. Any
		// value other than 4 clears monumento, so mon1 is hidden only when all 30 keys hold 4.
		for (int i = 1; i < 31; i++) {
			miInt = PlayerPrefs.GetInt (i.ToString (), 0);
			if (miInt > 1) {
				starsMonumento = starsMonumento + (miInt-1);
			}

			if (miInt != 4) {
				monumento = false;
			}
		}
		tmon1.text = starsMonumento.ToString ();
		if (monumento) {
			mon1.SetActive (false);
		}

		// The counters are reset before each following block because the same variables are reused
		// for keys 31 to 60, 61 to 90 and 91 to 120.
		monumento = true;
		starsMonumento = 0;

		for (int i = 31; i < 61; i++) {
			miInt = PlayerPrefs.GetInt (i.ToString (), 0);

			if (miInt > 1) {
				starsMonumento = starsMonumento + (miInt-1);
			}
			if (miInt != 4) {
				monumento = false;
			}
		}
		tmon2.text = starsMonumento.ToString ();
		if (monumento) {
			mon2.SetActive (false);
		}

		monumento = true;
		starsMonumento = 0;
		for (int i = 61; i < 91; i++) {
			miInt = PlayerPrefs.GetInt (i.ToString (), 0);

			if (miInt > 1) {
				starsMonumento = starsMonumento + (miInt-1);
			}
			if (miInt != 4) {
				monumento = false;
			}
		}
		tmon3.text = starsMonumento.ToString ();
		if (monumento) {
			mon3.SetActive (false);
		}

		monumento = true;
		starsMonumento = 0;
		for (int i = 91; i < 121; i++) {
			miInt = PlayerPrefs.GetInt (i.ToString (), 0);

			if (miInt > 1) {
				starsMonumento = starsMonumento + (miInt-1);
			}
			if (miInt != 4) {
				monumento = false;
			}
		}
		tmon4.text = starsMonumento.ToString ();
		if (monumento) {
			mon4.SetActive (false);
		}

		// Scans from key "2" up to the first key holding 0 and steps back one, so numPreg is the
		// last non-zero key. If key "2" is 0 it ends as 1; if no key is 0 the loop runs out and
		// leaves 121.
		int numPreg = 2;

		for (; numPreg < 121; numPreg++) {
			miInt = PlayerPrefs.GetInt (numPreg.ToString (),0);
			if (miInt == 0) {
				numPreg--;
				break;
			}
		}
		// The branch is always chosen from numPreg, and numPantalla only sets the offset:
		// numPantalla 10 with numPreg 20 gives 1754-83*9 = 1007.
		if (EstadoJuego.estadoJuego.numPantalla != -1) {
			float posScroll;
			int numPantalla = EstadoJuego.estadoJuego.numPantalla;
			if (numPreg <= 30)
			{
				scroll.sizeDelta = new Vector2(0,3509);
				posScroll = 83*(numPantalla-1);
				posScroll = 1754-posScroll;
				scroll.anchoredPosition = new Vector2 (0,posScroll);
			}
			else if (numPreg <= 60)
			{
				scroll.sizeDelta = new Vector2(0,6576);
				next1.SetActive(false);
				posScroll = 92*(numPantalla - 1);
				posScroll = 3288-posScroll;
				scroll.anchoredPosition = new Vector2 (0,posScroll);
			}
			else if (numPreg <= 90)
			{
				scroll.sizeDelta = new Vector2(0,9811);
				next1.SetActive(false);
				next2.SetActive(false);
				posScroll = 97*(numPantalla - 1);
				posScroll = 4905-posScroll;
				scroll.anchoredPosition = new Vector2 (0,posScroll);
			}
			else
			{
				scroll.sizeDelta = new Vector2(0,13360);
				next1.SetActive(false);
				next2.SetActive(false);
				next3.SetActive(false);
				posScroll = 103*(numPantalla - 1);
				posScroll = 6680-posScroll;
				scroll.anchoredPosition = new Vector2 (0,posScroll);
			}

		} else {
			float posScroll;
			if (numPreg <= 30)
			{
				scroll.sizeDelta = new Vector2(0,3509);
				posScroll = 83*(numPreg - 1);
				posScroll = 1754-posScroll;
				scroll.anchoredPosition = new Vector2 (0,posScroll);
			}
			else if (numPreg <= 60)
			{
				scroll.sizeDelta = new Vector2(0,6576);
				next1.SetActive(false);
				// Each block has its own step and base: numPreg 45 gives 49-68*14 = -903, and the
				// leftover 121 lands in the last branch at -2861-84*30 = -5381.
				posScroll = 68*(numPreg - 31);
				posScroll = 49-posScroll;
				scroll.anchoredPosition = new Vector2 (0,posScroll);
			}
			else if (numPreg <= 90)
			{
				scroll.sizeDelta = new Vector2(0,9811);
				next1.SetActive(false);
				next2.SetActive(false);
				posScroll = 74*(numPreg - 61);
				posScroll = -1401-posScroll;
				scroll.anchoredPosition = new Vector2 (0,posScroll);
			}
			else
			{
				scroll.sizeDelta = new Vector2(0,13360);
				next1.SetActive(false);
				next2.SetActive(false);
				next3.SetActive(false);
				posScroll = 84*(numPreg - 91);
				posScroll = -2861-posScroll;
				scroll.anchoredPosition = new Vector2(0,posScroll);
			}
		}
	}
}
