/*
 * Closes the credits view by deactivating its camera object, either on Escape or through goMenu.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Escapebuttoncredits: MonoBehaviour {

	public GameObject cameraCredits;

	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)) {
			goMenu ();
		}
	}

	public void goMenu(){
		cameraCredits.SetActive (false);
	}
}
