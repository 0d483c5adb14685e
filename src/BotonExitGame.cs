/*
 * On click, plays ResetPulsado, then mode 0 shows CameraExit, mode 1 loads ChallengeScene and mode
 * 2 loads TimeAttackShop.
 */
using UnityEngine;

public class BotonExitGame : MonoBehaviour {

	public GameObject CameraExit;

	//Play the pressed animation
	void OnMouseDown(){		
		GetComponent<Animation>().Play("ResetPulsado");	

		// Any other mode only plays the animation.
		if(EstadoJuego.estadoJuego.modoJuego == 0){
			CameraExit.SetActive(true);
		} else if(EstadoJuego.estadoJuego.modoJuego == 1){
			Application.LoadLevel("ChallengeScene");
		} else if (EstadoJuego.estadoJuego.modoJuego == 2) {
			Application.LoadLevel("TimeAttackShop");
		}
	}
}
