/*
 * On click, plays BackPulsado and hands the press to the GridScript on the object named Grid.
 */
using UnityEngine;

public class BotonBack : MonoBehaviour {
	
	private GameObject tablero;
		
	void Awake(){
		tablero = GameObject.Find("Grid");
	}
	//Play the pressed animation
	void OnMouseDown(){		
		GetComponent<Animation>().Play("BackPulsado");	
		GridScript gS = tablero.GetComponent<GridScript>();
		gS.onBackPulsado();
	}
}
