/*
 * Tints the UI Image each time the object is enabled, picking one of four hues from the shared
 * EstadoJuego colour index and one of four shades from tipo.
 */
using UnityEngine;

public class BotonDialog : MonoBehaviour {

	/// <summary>
	/// Values 1 to 4 give ever darker shades of the same hue; any other value leaves the Image
	/// colour unchanged.
	/// </summary>
	public int tipo; //1: Boton dialog
	
	/// <summary>
	/// This runs on each enable, not once, so re-enabling the object picks up the current colour
	/// index.
	/// </summary>
	void OnEnable () {
		if (tipo == 1) { //Boton Dialog
					
			// A colour index outside 0 to 3 matches no case and leaves the Image as it was.
			switch (EstadoJuego.estadoJuego.color) {
			case 0: 
				GetComponent<UnityEngine.UI.Image>().color = new Color(0.23f, 0.84f, 0.58f);
				break;
			case 1: 
				GetComponent<UnityEngine.UI.Image>().color = new Color(0.23f, 0.79f, 0.92f);
				break;
			case 2: 
				GetComponent<UnityEngine.UI.Image>().color = new Color(1, 0.55f, 0.76f);
				break;
			case 3: 
				GetComponent<UnityEngine.UI.Image>().color = new Color(1, 0.71f, 0);
				break;
			}
		} else if (tipo == 2) {
			switch (EstadoJuego.estadoJuego.color) {
			case 0:
				GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0.64f, 0.41f);
				break;
			case 1: 
				GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0.56f, 0.76f);
				break;
			case 2: 
				GetComponent<UnityEngine.UI.Image>().color = new Color(0.9f, 0.32f, 0.62f);
				break;
			case 3: 
				GetComponent<UnityEngine.UI.Image>().color = new Color(1, 0.36f, 0);
				break;
			}
		} else if (tipo == 3) {
			switch (EstadoJuego.estadoJuego.color) {
			case 0: 
				GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0.4f, 0.32f);
				break;
			case 1: 
				GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0.33f, 0.62f);
				break;
			case 2: 
				GetComponent<UnityEngine.UI.Image>().color = new Color(0.63f, 0.14f, 0.58f);
				break;
			case 3: 
				GetComponent<UnityEngine.UI.Image>().color = new Color(0.76f, 0.17f, 0);
				break;
			}
		} else if (tipo == 4) {
			switch (EstadoJuego.estadoJuego.color) {
			case 0: 
				GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0.19f, 0.11f);
				break;
			case 1: 
				GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0.14f, 0.28f);
				break;
			case 2: 
				GetComponent<UnityEngine.UI.Image>().color = new Color(0.27f, 0f, 0.35f);
				break;
			case 3: 
				GetComponent<UnityEngine.UI.Image>().color = new Color(0.42f, 0, 0);
				break;
			}
		}
	}
	
	void Update () {
			
	}
}
