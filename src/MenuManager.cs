/*
 * Drives the main menu. On start it begins billing setup, shows the music state, plays a random
 * unlocked world track on the first visit and hides ads if they were removed. The buttons hide the
 * banner, write mode fields into EstadoJuego.estadoJuego and load their scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {
	public GameObject cameraLoading;
	public AdMobScript admob;

	public GameObject cameraCredits;
	public Text textoMusica;
	public AudioClip audioValencia;
	public AudioClip audioParis;
	public AudioClip audioNewYork;
	public AudioClip audioEgipto;

	// Use this for initialization
	void Start () {
		EstadoJuego.estadoJuego.managerIAP.InitIAP();
		// Musica 1 means off. The inicio flag limits the random track to the first menu visit.
		// Random.Range with ints excludes the top, so Mundo 1 always gives audioValencia.
		if (PlayerPrefs.GetInt("Musica",0)==1){
			textoMusica.text="Music off";

		}else{
			if (EstadoJuego.estadoJuego.inicio==true){
				EstadoJuego.estadoJuego.inicio=false;

				int num = Random.Range(0,PlayerPrefs.GetInt("Mundo",1));
				switch (num){
				case 0:
					GameObject.Find("Musica").GetComponent<AudioSource>().clip=audioValencia;
					break;
				case 1:
					GameObject.Find("Musica").GetComponent<AudioSource>().clip=audioParis;
					break;
				case 2:
					GameObject.Find("Musica").GetComponent<AudioSource>().clip=audioNewYork;
					break;
				case 3:
					GameObject.Find("Musica").GetComponent<AudioSource>().clip=audioEgipto;
					break;
				}
				GameObject.Find("Musica").GetComponent<AudioSource>().Play();
			}
		}
		if (PlayerPrefs.GetInt("REMOVE_ADS",0)==1){
			admob.HideBanner();
		}
	}

	public void onMusicaPulsada(){
		if (PlayerPrefs.GetInt("Musica",0)==1){
			textoMusica.text="Music on";
			PlayerPrefs.SetInt("Musica",0);

			// Makes the same track choice as Start each time music is turned back on.
			int num = Random.Range(0,PlayerPrefs.GetInt("Mundo",1));
			switch (num){
			case 0:
				GameObject.Find("Musica").GetComponent<AudioSource>().clip=audioValencia;
				break;
			case 1:
				GameObject.Find("Musica").GetComponent<AudioSource>().clip=audioParis;
				break;
			case 2:
				GameObject.Find("Musica").GetComponent<AudioSource>().clip=audioNewYork;
				break;
			case 3:
				GameObject.Find("Musica").GetComponent<AudioSource>().clip=audioEgipto;
				break;
			}
			GameObject.Find("Musica").GetComponent<AudioSource>().Play();
		}else{
			textoMusica.text="Music off";
			PlayerPrefs.SetInt("Musica",1);
			GameObject.Find("Musica").GetComponent<AudioSource>().Pause();
		}
	}

	public void startCredits(){
		admob.HideBanner();
		cameraCredits.SetActive(true);
	}

	public void closeCredits(){
		cameraCredits.SetActive(false);
	}
	
	public void startMapa(){
		admob.HideBanner();
		cameraLoading.SetActive(true);
		// -1 tells MapManager.Awake to leave the menu's track unchanged.
		EstadoJuego.estadoJuego.numPantalla=-1;
		Application.LoadLevel("Mapa");
	}

	public void startChallenges(){
		admob.HideBanner();
		EstadoJuego.estadoJuego.baseChallenger = 1;
		Application.LoadLevel("ChallengeScene");
	}

	public void startShop(){
		admob.HideBanner();
		Application.LoadLevel("Shop");
	}
	
	public void startTimeAttack(){
		admob.HideBanner();
		EstadoJuego.estadoJuego.baseChallenger = 1;
		// Time attack fixes mode 2 and color 0 before loading its shop scene.
		EstadoJuego.estadoJuego.modoJuego = 2;
		EstadoJuego.estadoJuego.color = 0;
		Application.LoadLevel("TimeAttackShop");
	}
	
	public void cerrarJuego(){
		Application.Quit ();
	}
}
