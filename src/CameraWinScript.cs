/*
 * Fills the level-complete panel for the current numPantalla with its saved moves, time and star
 * rating from PlayerPrefs; Awake runs it once, and actualizar can be called again to refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraWinScript : MonoBehaviour {

	public GameObject numPantalla;
	public GameObject estrella1;
	public GameObject estrella2;
	public GameObject estrella3;
	public GameObject movs1;
	public GameObject time1;
	
	void Awake(){
		actualizar();		
	}
	
	public void actualizar(){
		int numPantallaActual = EstadoJuego.estadoJuego.numPantalla;
		numPantalla.GetComponent<Text>().text = "" + numPantallaActual ;	

		int tamActual = int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numPantalla - 1,2]) + 
						int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numPantalla - 1,4]) +
						int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numPantalla - 1,6]);            
		string mov = string.Empty; 
		// Missing move and time keys default to 50, so an unsaved level shows 50 and 50s.
		mov += PlayerPrefs.GetInt("m" + numPantallaActual,50); 
		string min = string.Empty;		
		min = min + PlayerPrefs.GetInt("t" + numPantallaActual,50) +"s";	
		int perf = PlayerPrefs.GetInt(""+numPantallaActual,2);		
		// Both stars are turned on first so a later call can show them again; rating 2 hides stars
		// two and three, 3 hides only star three.
		estrella2.SetActive(true);
		estrella3.SetActive(true);
		if(perf== 2){
			estrella2.SetActive(false);
			estrella3.SetActive(false);	
		}else if(perf== 3){	
			estrella3.SetActive(false);	
		}
		movs1.GetComponent<Text>().text = "" + mov;	
		time1.GetComponent<Text>().text = "" + min;			
	}
}
