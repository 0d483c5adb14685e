/*
 * Sets up a challenge game and opens the game scene. changeToChallenge writes the challenge number
 * and its settings into the shared EstadoJuego.estadoJuego object. startGame then destroys the
 * "Musica" object, shows an interstitial ad and loads GameScene. The banner is hidden when this
 * scene starts.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
public class ChallengesManager : MonoBehaviour {
	public AdMobScript admob;
	// Use this for initialization
	void Start () {
		admob.HideBanner ();
	}
	
	public void changeToChallenge(int num){
		EstadoJuego.estadoJuego.numChallenge = num;
		// Mode 1 is the value EscapeButtonScriptGameScene checks to send Escape back to
		// ChallengeScene.
		EstadoJuego.estadoJuego.modoJuego = 1;
		// Challenges come in groups of three. Within a group, dificultad runs 0, 1, 2, and each
		// later group raises tamanyo and color by one and numPiezas by four. For example,
		// challenge 8 gives dificultad 1, tamanyo 7, color 2 and numPiezas 18.
		switch (num) {
		case 1:
			EstadoJuego.estadoJuego.dificultad = 0;
			EstadoJuego.estadoJuego.tamanyo = 5;
			EstadoJuego.estadoJuego.color = 0;
			EstadoJuego.estadoJuego.numPiezas = 10;
			break;
		case 2:
			EstadoJuego.estadoJuego.dificultad = 1;
			EstadoJuego.estadoJuego.tamanyo = 5;
			EstadoJuego.estadoJuego.color = 0;
			EstadoJuego.estadoJuego.numPiezas =10;
			break;
		case 3:
			EstadoJuego.estadoJuego.dificultad = 2;
			EstadoJuego.estadoJuego.tamanyo = 5;
			EstadoJuego.estadoJuego.color = 0;
			EstadoJuego.estadoJuego.numPiezas = 10;
			break;
		case 4:
			EstadoJuego.estadoJuego.dificultad = 0;
			EstadoJuego.estadoJuego.tamanyo = 6;
			EstadoJuego.estadoJuego.color = 1;
			EstadoJuego.estadoJuego.numPiezas = 14;
			break;
		case 5:
			EstadoJuego.estadoJuego.dificultad = 1;
			EstadoJuego.estadoJuego.tamanyo = 6;
			EstadoJuego.estadoJuego.color = 1;
			EstadoJuego.estadoJuego.numPiezas = 14;
			break;
		case 6:
			EstadoJuego.estadoJuego.dificultad = 2;
			EstadoJuego.estadoJuego.tamanyo = 6;
			EstadoJuego.estadoJuego.color = 1;
			EstadoJuego.estadoJuego.numPiezas = 14;
			break;
		case 7:
			EstadoJuego.estadoJuego.dificultad = 0;
			EstadoJuego.estadoJuego.tamanyo = 7;
			EstadoJuego.estadoJuego.color = 2;
			EstadoJuego.estadoJuego.numPiezas = 18;
			break;
		case 8:
			EstadoJuego.estadoJuego.dificultad = 1;
			EstadoJuego.estadoJuego.tamanyo = 7;
			EstadoJuego.estadoJuego.color = 2;
			EstadoJuego.estadoJuego.numPiezas = 18;
			break;
		case 9:
			EstadoJuego.estadoJuego.dificultad = 2;
			EstadoJuego.estadoJuego.tamanyo = 7;
			EstadoJuego.estadoJuego.color = 2;
			EstadoJuego.estadoJuego.numPiezas = 18;
			break;
		case 10:
			EstadoJuego.estadoJuego.dificultad = 0;
			EstadoJuego.estadoJuego.tamanyo = 8;
			EstadoJuego.estadoJuego.color = 3;
			EstadoJuego.estadoJuego.numPiezas = 22;
			break;
		case 11:
			EstadoJuego.estadoJuego.dificultad = 1;
			EstadoJuego.estadoJuego.tamanyo = 8;
			EstadoJuego.estadoJuego.color = 3;
			EstadoJuego.estadoJuego.numPiezas = 22;
			break;
		case 12:
			EstadoJuego.estadoJuego.dificultad = 2;
			EstadoJuego.estadoJuego.tamanyo = 8;
			EstadoJuego.estadoJuego.color = 3;
			EstadoJuego.estadoJuego.numPiezas = 22;
			break;
		}
		
		// A number outside 1 to 12 matches no case, so the earlier settings stay in place but the
		// game still starts.
		startGame ();
	}

	public void startGame(){
		Destroy (GameObject.Find ("Musica"));
		admob.ShowInterstitial ();
		SceneManager.LoadScene("GameScene");
	}

}
