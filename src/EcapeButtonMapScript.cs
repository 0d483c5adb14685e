/*
 * Loads the MenuInicial scene when Escape is pressed or when goMenu is called from the UI.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class EcapeButtonMapScript : MonoBehaviour {

	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)) {
			goMenu ();
		}
	}

	public void goMenu(){
		SceneManager.LoadScene("MenuInicial");
	}
}
