/*
 * Handles the game scene's buttons by toggling overlay camera objects, loading scenes, spending
 * stored hints and asking the GridScript on the Grid object to reset. Going to the map first shows
 * a loading camera chosen by the shared colour index and may show an interstitial ad. Hint counts
 * and per-level times come from PlayerPrefs. The share button builds a localized message and hands
 * it to an Android send intent.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public GameObject cameraPista,cameraReset,cameraExit,cameraWin,cameraLoadingVerde,cameraLoadingAzul,cameraLoadingRosa,cameraLoadingRoja;
	private GameObject tablero;
	public AdMobScript admob;

	void Awake () {
		tablero = GameObject.Find ("Grid");
	}

	void Start(){
		admob.HideBanner ();
	}

	public void changeToScene(int num){
		int level = PlayerPrefs.GetInt (num.ToString(), 4);
	}

	/// <summary>
	/// Colour indices 0 to 3 each activate one loading camera, and any other index activates none.
	/// An interstitial shows on every fifth screen (5, 10, 15) unless REMOVE_ADS is stored as
	/// nonzero, and then the map scene loads.
	/// </summary>
	public void map(){
		switch(EstadoJuego.estadoJuego.color)
		{
		case 0:
			cameraLoadingVerde.SetActive(true);
			break;
		case 1:
			cameraLoadingAzul.SetActive(true);
			break;
		case 2:
			cameraLoadingRosa.SetActive(true);
			break;
		case 3:
			cameraLoadingRoja.SetActive(true);
			break;
		}

		if(EstadoJuego.estadoJuego.numPantalla % 5 == 0 && PlayerPrefs.GetInt("REMOVE_ADS", 0) == 0){
			admob.ShowInterstitial();
		}

		Application.LoadLevel("Mapa");
	}

	public void CancelExit(){
		cameraExit.SetActive (false);
	}

	/// <summary>
	/// With no Pistas key stored, the count starts at 11, so the first hint leaves 10. At zero the
	/// hint panel stays open and nothing happens.
	/// </summary>
	public void useHelp(){
		int numHelp = PlayerPrefs.GetInt ("Pistas", 11);
		if(numHelp > 0){
			PlayerPrefs.SetInt("Pistas", numHelp-1);
			cameraPista.SetActive (false);
			GridScript grid = tablero.GetComponent<GridScript>();
			grid.onPistaPulsada ();
		}
	}

	public void startShop(){
		Application.LoadLevel ("Shop");
	}

	/// <summary>
	/// Hides the win overlay before asking the grid to reset.
	/// </summary>
	public void reset(){
		cameraWin.SetActive (false);
		GridScript grid = tablero.GetComponent<GridScript>();
		grid.onResetPulsado ();
	}

	public void cancelHelp(){
		cameraPista.SetActive (false);
	}

	public void startGame(){
		Application.LoadLevel ("GameScene");
	}

	public void changeToMap(){
		map();
	}

	public void changeToNext(){
		changeToMap ();
	}

	/// <summary>
	/// The time is read from the key "t" plus the level, so level 12 reads t12, and it defaults to
	/// 50 if never saved. A Spanish system language picks Spanish text, and any other language
	/// picks English.
	/// </summary>
	public void compartir(){
		int nivel = EstadoJuego.estadoJuego.numPantalla;
		string numeroPantalla = nivel.ToString ();

		string tiempoEmpleado = string.Empty;
		tiempoEmpleado += PlayerPrefs.GetInt ("t"+nivel.ToString (), 50);
		
		string subject = "Kill Blocks";
		string text = string.Empty;
		string text1 = string.Empty;
		string text2 = string.Empty;
		if(Application.systemLanguage == SystemLanguage.Spanish)
		{
			text += "Acabo de pasarme el nivel ";
			text1 += " de KillBlocks en ";
			text2 += " segundos.\nhttp://game.example/download/";
		}else
		{
			text += "Just completed level ";
			text1 += " on KillBlocks in ";
			text2 += " seconds.\nhttp://game.example/download/";
		}

		text = text + numeroPantalla + text1 + tiempoEmpleado + text2;
		
		// Builds an ACTION_SEND plain-text intent with subject and text extras and starts it from
		// Unity's current activity, so these Java calls need the Android player.
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		currentActivity.Call ("startActivity", intentObject);
	}

}
