/*
 * Sets up the header once in Awake: the shared colour index picks an Animator state and the
 * numFicha text colour, and the game mode picks the label.
 */
using UnityEngine;

public class Cabecera : MonoBehaviour {
	
	public GameObject numFicha;
	private Animator animator;

	void Awake(){		
		
		animator = GetComponent<Animator>();
		if (EstadoJuego.estadoJuego.color == 0) {
			// StadoCabecera is set to the colour index plus one; an index outside 0 to 3 sets
			// neither it nor the text colour.
			animator.SetInteger("StadoCabecera", 1);
			numFicha.GetComponent<TextMesh>().color = new Color(0, 0.64f, 0.41f);
		}
		else if (EstadoJuego.estadoJuego.color == 1){
			animator.SetInteger("StadoCabecera", 2);
			numFicha.GetComponent<TextMesh>().color = new Color(0, 0.56f, 0.76f);
		} else if (EstadoJuego.estadoJuego.color == 2){
			animator.SetInteger("StadoCabecera", 3);
			numFicha.GetComponent<TextMesh>().color = new Color(0.9f, 0.32f, 0.62f);
		} else if (EstadoJuego.estadoJuego.color == 3){
			animator.SetInteger("StadoCabecera", 4);
			numFicha.GetComponent<TextMesh>().color = new Color(1, 0.36f, 0f);
		}	
		// Mode 0 shows the level number, so numPantalla 7 reads Level: 7.
		if (EstadoJuego.estadoJuego.modoJuego == 0){
			numFicha.GetComponent<TextMesh>().text = "Level: " + EstadoJuego.estadoJuego.numPantalla;
		} else if(EstadoJuego.estadoJuego.modoJuego == 1) {
			numFicha.GetComponent<TextMesh>().text = "Challenges";
		} else if(EstadoJuego.estadoJuego.modoJuego == 2) {
			numFicha.GetComponent<TextMesh>().text = "Time Attack";
		}		
				
	}
}
