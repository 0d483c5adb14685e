using UnityEngine;

public class BotonPista : MonoBehaviour {

	public GameObject cameraPista;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown() {		
		GetComponent<Animation>().Play("ResetPulsado");			
		// The hint shows by activating its camera; this class never hides it.
		cameraPista.SetActive(true);	
	}
}
