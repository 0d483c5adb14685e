/*
 * On click, steps the board to the next size and reloads GameScene.
 */
using UnityEngine;

public class BotonNextScript : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {		
	}
	
	void OnMouseDown() {		
		// Each step adds 1 to tamanyo and 3 to numPiezas, so 5/10 becomes 6/13; at 8 or more it
		// wraps back to 5/10.
		if (EstadoJuego.estadoJuego.tamanyo < 8) {
			EstadoJuego.estadoJuego.tamanyo = EstadoJuego.estadoJuego.tamanyo + 1;			
			EstadoJuego.estadoJuego.numPiezas = EstadoJuego.estadoJuego.numPiezas + 3;			
		} else {
			EstadoJuego.estadoJuego.tamanyo = 5;			
			EstadoJuego.estadoJuego.numPiezas = 10;
		}
		Application.LoadLevel ("GameScene");
	}
}
