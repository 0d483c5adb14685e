using UnityEngine;

public class BotonReset : MonoBehaviour {

	private GameObject tablero;
	
	void Awake(){
		// Looked up once by name, so the scene must contain an object called Grid.
		tablero = GameObject.Find("Grid");
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//Play the pressed animation
	void OnMouseDown(){		
		GetComponent<Animation>().Play("ResetPulsado");	
		GridScript gS = tablero.GetComponent<GridScript>();
		gS.onResetPulsado();
	}
}
