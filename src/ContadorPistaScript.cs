/*
 * Shows the saved hint count in a Text, using 11 when no "Pistas" entry exists.
 */
using UnityEngine.UI;
using UnityEngine;

public class ContadorPistaScript : MonoBehaviour {

	public GameObject numPistas;

	// Use this for initialization
	void Awake () {
		numPistas.GetComponent<Text>().text =  (PlayerPrefs.GetInt ("Pistas", 11)).ToString();
	}
}
