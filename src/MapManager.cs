/*
 * Runs the level map. On load it picks the music for the current level's world, replaces any
 * earlier map manager and persists across scene loads. Choosing a level goes through changeToScene
 * and start, which write world color, size, mode and level into EstadoJuego.estadoJuego and then
 * open cameraSelect or call startGame. startGame stops the shared music, plays the world's start
 * clip and loads GameScene. compartir shares the level's time through an Android send intent.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {
	public GameObject cameraSelect;		//cameraSelect es un gameobject (PUBLIC=Puedo verlo y cambiarlo en el editor de UNITY)
	public GameObject cameraTutorial;
	public AudioClip audioValencia;
	public AudioClip audioParis;
	public AudioClip audioNewYork;
	public AudioClip audioEgipto;
	public AudioClip audioStartVerde;
	public AudioClip audioStartAzul;
	public AudioClip audioStartRosa;
	public AudioClip audioStartRojo;
	private AudioClip inicio;
	private static MapManager anterior;	//The copy kept from the last visit to the map.
	
	// Use this for initialization
	private void Awake(){

		// Musica 0 means music on. numPantalla is -1 when coming from the menu, so the menu's
		// track keeps playing. Otherwise each block of 30 levels picks a world track, so level 45
		// plays audioParis.
		if (PlayerPrefs.GetInt("Musica",0)==0){

			if (EstadoJuego.estadoJuego.numPantalla!=-1){
				if (EstadoJuego.estadoJuego.numPantalla<31){
					GameObject.Find("Musica").GetComponent<AudioSource>().clip=audioValencia;
				}else if (EstadoJuego.estadoJuego.numPantalla<61){
					GameObject.Find("Musica").GetComponent<AudioSource>().clip=audioParis;
				}else if (EstadoJuego.estadoJuego.numPantalla<91){
					GameObject.Find("Musica").GetComponent<AudioSource>().clip=audioNewYork;
				}else if (EstadoJuego.estadoJuego.numPantalla<121){
					GameObject.Find("Musica").GetComponent<AudioSource>().clip=audioEgipto;
				}
				
				GameObject.Find("Musica").GetComponent<AudioSource>().Play();
			}
		}else{
			GameObject.Find("Musica").GetComponent<AudioSource>().Pause();
		}
		// The newest instance wins here. The previous map manager is destroyed and this one
		// survives scene loads, so its AudioSource keeps playing the start clip after GameScene
		// loads.
		if (anterior != null){
			Destroy (anterior.gameObject);
		}
		anterior = this;
		DontDestroyOnLoad (this.gameObject);
		
	}
	
	public void changeToScene(int num){
		// Level 1 shows the tutorial instead while the PlayerPrefs key "2" is still 0.
		if (num == 1 && PlayerPrefs.GetInt ("2", 0) == 0) {
			cameraTutorial.SetActive(true);
		}else{
			start (num);
		}
	}
	
	public void start(int num){
		// A stored value of 0 does nothing and 1 starts the level directly. Anything greater opens
		// cameraSelect after refreshing it.
		int valor = PlayerPrefs.GetInt(num.ToString(),0);
		if (valor!=0){
			// Level 75 gives color 2 and tamanyo 7. Levels above 120 keep the previous values.
			if (num<=30){
				EstadoJuego.estadoJuego.color=0;
				EstadoJuego.estadoJuego.tamanyo=5;
			}else if (num<=60){
				EstadoJuego.estadoJuego.color=1;
				EstadoJuego.estadoJuego.tamanyo=6;	
			}else if (num<=90){
				EstadoJuego.estadoJuego.color=2;
				EstadoJuego.estadoJuego.tamanyo=7;
			}else if (num<=120){
				EstadoJuego.estadoJuego.color=3;
				EstadoJuego.estadoJuego.tamanyo=8;	
			}
			EstadoJuego.estadoJuego.modoJuego=0;
			EstadoJuego.estadoJuego.numPantalla=num;
			
			if (valor>1){
				cameraSelect.GetComponent<CameraWinScript>().actualizar();
				cameraSelect.SetActive(true);
			}else{
				startGame();
			}
		}
	}
	
	public void startGame(){
		Destroy (GameObject.Find ("Musica"));
		// A color outside 0-3 leaves inicio as it was from the previous call.
		switch (EstadoJuego.estadoJuego.color){
		case 0:
			inicio = audioStartVerde;
			break;
		case 1:
			inicio = audioStartAzul;
			break;
		case 2:
			inicio = audioStartRosa;
			break;
		case 3:
			inicio = audioStartRojo;
			break;
		}
		
		GetComponent<AudioSource>().clip=inicio;
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("GameScene");
	}
	
	public void changeToMap(){
		cameraSelect.SetActive (false);
	}
	
	public void compartir(){
		int num = EstadoJuego.estadoJuego.numPantalla;
		string numS = num.ToString();
		string time = string.Empty;
		// The stored time for the level, or 50 when none is saved.
		time += PlayerPrefs.GetInt("t"+num.ToString(),50).ToString();
		
		string subject = "Kill Blocks";
		string idioma1 = string.Empty;
		string idioma2 = string.Empty;
		string idioma3 = string.Empty;

		if (UnityEngine.Application.systemLanguage==SystemLanguage.Spanish){
			idioma1 += "Acabo de pasarme el nivel ";
			idioma2 += " de KillBlocks en ";
			idioma3 += " segundos.\nhttp://game.example/";
		}else{
			idioma1 += "Just completed level ";
			idioma2 += " on KillBlocks in ";
			idioma3 += " seconds.\nhttp://game.example/";
		}



		string message = idioma1 + numS + idioma2 +time+idioma3;

		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");

		// The Intent setters return the Intent, hence Call<AndroidJavaObject>. The intent is then
		// started from Unity's current activity.
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

		currentActivity.Call("startActivity", intentObject);
	}
}
