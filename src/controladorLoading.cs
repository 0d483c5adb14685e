/*
 * On load, activates the one background and image pair that matches the Mundo preference, 1 to 4,
 * and deactivates the other three pairs.
 */
using UnityEngine;

public class controladorLoading : MonoBehaviour {


	public GameObject fondoVerde,imagenVerde,fondoAzul,imageAzul,fondoRosa,imagenRosa,fondoRoja,imageRoja;

	
	// Use this for initialization
	void Awake(){
		// Mundo defaults to 1 when unset; a value outside 1..4 changes nothing, leaving each
		// object active or inactive as the scene set it.
		switch (PlayerPrefs.GetInt ("Mundo", 1)) {
			case 1:fondoVerde.SetActive(true);imagenVerde.SetActive(true);fondoAzul.SetActive(false);imageAzul.SetActive(false);
				fondoRosa.SetActive(false);imagenRosa.SetActive(false);fondoRoja.SetActive(false);imageRoja.SetActive(false); break;
			case 2:fondoVerde.SetActive(false);imagenVerde.SetActive(false);fondoAzul.SetActive(true);imageAzul.SetActive(true);
				fondoRosa.SetActive(false);imagenRosa.SetActive(false);fondoRoja.SetActive(false);imageRoja.SetActive(false);break;
			case 3:fondoVerde.SetActive(false);imagenVerde.SetActive(false);fondoAzul.SetActive(false);imageAzul.SetActive(false);
				fondoRosa.SetActive(true);imagenRosa.SetActive(true);fondoRoja.SetActive(false);imageRoja.SetActive(false);break;
			case 4:fondoVerde.SetActive(false);imagenVerde.SetActive(false);fondoAzul.SetActive(false);imageAzul.SetActive(false);
				fondoRosa.SetActive(false);imagenRosa.SetActive(false);fondoRoja.SetActive(true);imageRoja.SetActive(true);break;
		}
		
	}
}
