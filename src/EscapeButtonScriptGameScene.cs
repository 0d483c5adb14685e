/*
 * On Escape, acts by the shared game mode: mode 0 activates the exit camera object, mode 1 loads
 * ChallengeScene, mode 2 loads TimeAttackShop, and other modes do nothing.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class EscapeButtonScriptGameScene : MonoBehaviour {

	public GameObject cameraExit;

	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (EstadoJuego.estadoJuego.modoJuego == 0) {
				cameraExit.SetActive (true);
			} else if (EstadoJuego.estadoJuego.modoJuego == 1) {
				SceneManager.LoadScene("ChallengeScene");
			}
			else if (EstadoJuego.estadoJuego.modoJuego == 2) {
				SceneManager.LoadScene("TimeAttackShop");
			}
		}
	}

}
