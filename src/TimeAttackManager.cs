/*
 * Drives the time-attack setup screen, where the player picks up to three of fifteen tiles and one
 * unlocked color; the choices are then written to PlayerPrefs and the game scene loads. Awake
 * unlocks colors from the "Mundo" preference and picks or pauses the menu music, and Start shows
 * the saved record. Every tile tap goes through onFichaPulsada, whose first call routes through
 * setFirst to clear all tiles before the tap is applied. Tile state lives in piezas and cont,
 * color state in colores and colorSelect, and startTimeAttack reads both, so it sees only the taps
 * made before it runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeAttackManager : MonoBehaviour {

	/// <summary>
	/// One entry per tile f1..f15, at index tile number minus 1: 0 before the first tap, 1 while
	/// selected, -1 once cleared by setFirst or by a deselect.
	/// </summary>
	private int[] piezas = new int[15];
	/// <summary>
	/// Entry i is 1 when color button c(i+1) was unlocked in Awake; onColorPulsado ignores taps on
	/// entries still at 0.
	/// </summary>
	private int[] colores = new int[4];
	public GameObject f1,f2,f3,f4,f5,f6,f7,f8,f9,f10,f11,f12,f13,f14,f15;
	public GameObject c1,c2,c3,c4;
	public Text record;
	/// <summary>
	/// Number of tiles currently selected; onFichaPulsada keeps it at 3 or below by refusing new
	/// picks at 3 unless they replace a tile of the same group.
	/// </summary>
	private int cont;
	/// <summary>
	/// True until the first tile tap, which resets all tiles through setFirst.
	/// </summary>
	private bool first=true;
	/// <summary>
	/// Set once any unlocked color is tapped; while it is false, startTimeAttack falls back to
	/// color 0.
	/// </summary>
	private bool colorSelect;
	public AdMobScript admob;
	public AudioClip audioValencia,audioParis,audioNewYork,audioEgipto;
	
	// Use this for initialization
	void Awake(){
		// Mundo 1 to 4 unlocks that many colors from c1 upward, e.g. Mundo 3 leaves colores as
		// {1,1,1,0}; any other value unlocks none because the switch has no default.
		switch (PlayerPrefs.GetInt ("Mundo", 1)) {
			case 1:c1.GetComponent<Animator>().SetInteger("Estado",1);
			colores[0]=1;break;
			case 2:c1.GetComponent<Animator>().SetInteger("Estado",1);
			c2.GetComponent<Animator>().SetInteger("Estado", 1);
			colores[0]=1;colores[1]=1;break;
			case 3:c1.GetComponent<Animator>().SetInteger("Estado",1);
			c2.GetComponent<Animator>().SetInteger("Estado", 1);
			c3.GetComponent<Animator>().SetInteger("Estado", 1);
			colores[0]=1;colores[1]=1;colores[2]=1;break;
			case 4:c1.GetComponent<Animator>().SetInteger("Estado",1);
			c2.GetComponent<Animator>().SetInteger("Estado", 1);
			c3.GetComponent<Animator>().SetInteger("Estado", 1);
			c4.GetComponent<Animator>().SetInteger("Estado", 1);
			colores[0]=1;colores[1]=1;colores[2]=1;colores[3]=1;break;
		}
		// Music plays only while the Musica preference is 0. When baseChallenger is nonzero, the
		// current clip is left untouched and the flag is reset to 0, so only a later Awake picks a
		// new clip.
		if (PlayerPrefs.GetInt ("Musica", 0) == 0) {
			if(EstadoJuego.estadoJuego.baseChallenger==0){
			// The int overload of Random.Range excludes its upper bound, so Mundo 3 gives 0, 1 or
			// 2 and only clips of unlocked worlds are picked.
			int mundo = Random.Range (0, PlayerPrefs.GetInt ("Mundo", 1));
			switch (mundo) {
			case 0: GameObject.Find ("Musica").GetComponent<AudioSource> ().clip = audioValencia;
					break;
			case 1: GameObject.Find ("Musica").GetComponent<AudioSource> ().clip = audioParis;
					break;
			case 2: GameObject.Find ("Musica").GetComponent<AudioSource> ().clip = audioNewYork;
					break;
			case 3: GameObject.Find ("Musica").GetComponent<AudioSource> ().clip = audioEgipto;
					break;
			}
			GameObject.Find ("Musica").GetComponent<AudioSource> ().Play ();
		}else EstadoJuego.estadoJuego.baseChallenger=0;
		} else {
			GameObject.Find("Musica").GetComponent<AudioSource>().Pause();
		}

	}
	void Start () {
		// Best score saved under RecordTA, or 0 when none has been stored.
		int record = PlayerPrefs.GetInt ("RecordTA", 0);

		this.record.text = "Record: " + record.ToString ();
		admob.HideBanner ();
	
	}

	/// <summary>
	/// Selects color index 0..3 if it is unlocked: the tapped button's animator gets Estado 1,
	/// every other unlocked button gets 2, and the choice is stored on EstadoJuego. Buttons before
	/// the tapped one are set to 2 without a check because Awake unlocks colors in order from c1,
	/// so they are unlocked whenever the tapped one is.
	/// </summary>
	public void onColorPulsado(int color){
		if (colores [color] != 0) {
			colorSelect=true;
				switch (color) {
					case 0:c1.GetComponent<Animator>().SetInteger("Estado",1);
					if(colores[1]!=0)c2.GetComponent<Animator>().SetInteger("Estado",2);
					if(colores[2]!=0)c3.GetComponent<Animator>().SetInteger("Estado",2);
					if(colores[3]!=0)c4.GetComponent<Animator>().SetInteger("Estado",2);
					EstadoJuego.estadoJuego.color=0;break;
					case 1:c1.GetComponent<Animator>().SetInteger("Estado",2);
					c2.GetComponent<Animator>().SetInteger("Estado",1);
					if(colores[2]!=0)c3.GetComponent<Animator>().SetInteger("Estado",2);
					if(colores[3]!=0)c4.GetComponent<Animator>().SetInteger("Estado",2);
					EstadoJuego.estadoJuego.color=1;break;
					case 2:c1.GetComponent<Animator>().SetInteger("Estado",2);
					c2.GetComponent<Animator>().SetInteger("Estado",2);
					c3.GetComponent<Animator>().SetInteger("Estado",1);
					if(colores[3]!=0)c4.GetComponent<Animator>().SetInteger("Estado",2);
					EstadoJuego.estadoJuego.color=2;break;
					case 3:c1.GetComponent<Animator>().SetInteger("Estado",2);
					c2.GetComponent<Animator>().SetInteger("Estado",2);
					c3.GetComponent<Animator>().SetInteger("Estado",2);
					c4.GetComponent<Animator>().SetInteger("Estado",1);
					EstadoJuego.estadoJuego.color=3;break;
				}
		
			}
		}

	/// <summary>
	/// Toggles tile numFicha, 1..15. Tiles form the groups {1}, {2,3}, {4,5}, {6,7}, {8..11} and
	/// {12..15}, and at most one tile per group stays selected, because picking a tile clears any
	/// selected tile of its group. A new pick is refused when cont is already 3, unless it replaces
	/// a selected tile of the same group, which leaves cont unchanged.
	/// </summary>
	public void onFichaPulsada(int numFicha){

		// The first tap clears all tiles and then re-enters this method with first false, so that
		// tap always selects its tile.
		if (first) {
			setFirst (numFicha);
		} else {
			// Tile 1 has no group partner, so it can only be added while fewer than 3 tiles are
			// selected.
			if(numFicha==1){
				if(piezas[0]==1){
					piezas[0]=-1;cont--;f1.GetComponent<Animator>().SetBool("Estado",false); 
				}else{if(cont<3){
						f1.GetComponent<Animator>().SetBool("Estado",true);cont++;piezas[0]=1;
				}
						 }}
			if(numFicha==2){
				if(piezas[1]==1){
					piezas[1]=-1;cont--;f2.GetComponent<Animator>().SetBool("Estado",false); 
				}else{if(cont<3 || piezas[2]==1){
						f2.GetComponent<Animator>().SetBool("Estado",true);cont++;piezas[1]=1;
						if(piezas[2]==1){f3.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[2]=-1;	}
				}
						 }}
			if(numFicha==3){
				if(piezas[2]==1){
					piezas[2]=-1;cont--;f3.GetComponent<Animator>().SetBool("Estado",false); 
				}else{if(cont<3 || piezas[1]==1){
						f3.GetComponent<Animator>().SetBool("Estado",true);cont++;piezas[2]=1;
						if(piezas[1]==1){f2.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[1]=-1;	}
				}
						 }}
			if(numFicha==4){
				if(piezas[3]==1){
					piezas[3]=-1;cont--;f4.GetComponent<Animator>().SetBool("Estado",false); 
				}else{if(cont<3 || piezas[4]==1){
						f4.GetComponent<Animator>().SetBool("Estado",true);cont++;piezas[3]=1;
						if(piezas[4]==1){f5.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[4]=-1;	}
				}
						 }}
			if(numFicha==5){
				if(piezas[4]==1){
					piezas[4]=-1;cont--;f5.GetComponent<Animator>().SetBool("Estado",false); 
				}else{if(cont<3 || piezas[3]==1){
						f5.GetComponent<Animator>().SetBool("Estado",true);cont++;piezas[4]=1;
						if(piezas[3]==1){f4.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[3]=-1;	}
				}
						 }}
			if(numFicha==6){
				if(piezas[5]==1){
					piezas[5]=-1;cont--;f6.GetComponent<Animator>().SetBool("Estado",false); 
				}else{if(cont<3 || piezas[6]==1){
						f6.GetComponent<Animator>().SetBool("Estado",true);cont++;piezas[5]=1;
						if(piezas[6]==1){f7.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[6]=-1;	}
				}
						 }}
			if(numFicha==7){
				if(piezas[6]==1){
					piezas[6]=-1;cont--;f7.GetComponent<Animator>().SetBool("Estado",false); 
				}else{if(cont<3 || piezas[5]==1){
						f7.GetComponent<Animator>().SetBool("Estado",true);cont++;piezas[6]=1;
						if(piezas[5]==1){f6.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[5]=-1;	}
				}
						 }}
			if(numFicha==8){
				if(piezas[7]==1){
					piezas[7]=-1;cont--;f8.GetComponent<Animator>().SetBool("Estado",false); 
				}else{if(cont<3 || piezas[8]==1 || piezas[9]==1 || piezas[10]==1){
						f8.GetComponent<Animator>().SetBool("Estado",true);cont++;piezas[7]=1;
						if(piezas[8]==1){f9.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[8]=-1;	}
						if(piezas[9]==1){f10.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[9]=-1;	}
						if(piezas[10]==1){f11.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[10]=-1;	}
				}
						 }}
			if(numFicha==9){
				if(piezas[8]==1){
					piezas[8]=-1;cont--;f9.GetComponent<Animator>().SetBool("Estado",false); 
				}else{if(cont<3 || piezas[7]==1 || piezas[9]==1 || piezas[10]==1){
						f9.GetComponent<Animator>().SetBool("Estado",true);cont++;piezas[8]=1;
						if(piezas[7]==1){f8.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[7]=-1;	}
						if(piezas[9]==1){f10.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[9]=-1;	}
						if(piezas[10]==1){f11.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[10]=-1;	}
				}
						 }}
			if(numFicha==10){
				if(piezas[9]==1){
					piezas[9]=-1;cont--;f10.GetComponent<Animator>().SetBool("Estado",false); 
				}else{if(cont<3 || piezas[7]==1 || piezas[8]==1 || piezas[10]==1){
						f10.GetComponent<Animator>().SetBool("Estado",true);cont++;piezas[9]=1;
						if(piezas[7]==1){f8.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[7]=-1;	}
						if(piezas[8]==1){f9.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[8]=-1;	}
						if(piezas[10]==1){f11.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[10]=-1;	}
				}
						 }}
			if(numFicha==11){
				if(piezas[10]==1){
					piezas[10]=-1;cont--;f11.GetComponent<Animator>().SetBool("Estado",false); 
				}else{if(cont<3 || piezas[7]==1 || piezas[8]==1 || piezas[9]==1){
						f11.GetComponent<Animator>().SetBool("Estado",true);cont++;piezas[10]=1;
						if(piezas[7]==1){f8.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[7]=-1;	}
						if(piezas[8]==1){f9.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[8]=-1;	}
						if(piezas[9]==1){f10.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[9]=-1;	}
				}
						 }}
			if(numFicha==12){
				if(piezas[11]==1){
					piezas[11]=-1;cont--;f12.GetComponent<Animator>().SetBool("Estado",false); 
				}else{if(cont<3 || piezas[12]==1 || piezas[13]==1 || piezas[14]==1){
						f12.GetComponent<Animator>().SetBool("Estado",true);cont++;piezas[11]=1;
						if(piezas[12]==1){f13.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[12]=-1;	}
						if(piezas[13]==1){f14.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[13]=-1;	}
						if(piezas[14]==1){f15.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[14]=-1;	}
				}
						 }}
			if(numFicha==13){
				if(piezas[12]==1){
					piezas[12]=-1;cont--;f13.GetComponent<Animator>().SetBool("Estado",false); 
				}else{if(cont<3 || piezas[11]==1 || piezas[13]==1 || piezas[14]==1){
						f13.GetComponent<Animator>().SetBool("Estado",true);cont++;piezas[12]=1;
						if(piezas[11]==1){f12.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[11]=-1;	}
						if(piezas[13]==1){f14.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[13]=-1;	}
						if(piezas[14]==1){f15.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[14]=-1;	}
				}
						 }}
			if(numFicha==14){
				if(piezas[13]==1){
					piezas[13]=-1;cont--;f14.GetComponent<Animator>().SetBool("Estado",false); 
				}else{if(cont<3 || piezas[12]==1 || piezas[11]==1 || piezas[14]==1){
						f14.GetComponent<Animator>().SetBool("Estado",true);cont++;piezas[13]=1;
						if(piezas[12]==1){f13.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[12]=-1;	}
						if(piezas[11]==1){f12.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[11]=-1;	}
						if(piezas[14]==1){f15.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[14]=-1;	}
				}
						 }}
			if(numFicha==15){
				if(piezas[14]==1){
					piezas[14]=-1;cont--;f15.GetComponent<Animator>().SetBool("Estado",false); 
				}else{if(cont<3 || piezas[12]==1 || piezas[13]==1 || piezas[11]==1){
						f15.GetComponent<Animator>().SetBool("Estado",true);cont++;piezas[14]=1;
						if(piezas[12]==1){f13.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[12]=-1;	}
						if(piezas[13]==1){f14.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[13]=-1;	}
						if(piezas[11]==1){f12.GetComponent<Animator>().SetBool("Estado",false); cont--;piezas[11]=-1;	}
				}
						 }}
		}
	
	}
	
	/// <summary>
	/// Turns off every tile animator and marks every tile -1 before applying tap j, so the tiles
	/// start from a cleared state however the scene first showed them; cont is not touched here and
	/// still holds its initial 0.
	/// </summary>
	public void setFirst(int j){
		first = false;
		f1.GetComponent<Animator>().SetBool("Estado",false);f2.GetComponent<Animator>().SetBool("Estado",false);
		f3.GetComponent<Animator>().SetBool("Estado",false);f4.GetComponent<Animator>().SetBool("Estado",false);
		f5.GetComponent<Animator>().SetBool("Estado",false);f6.GetComponent<Animator>().SetBool("Estado",false);
		f7.GetComponent<Animator>().SetBool("Estado",false);f8.GetComponent<Animator>().SetBool("Estado",false);
		f9.GetComponent<Animator>().SetBool("Estado",false);f10.GetComponent<Animator>().SetBool("Estado",false);
		f11.GetComponent<Animator>().SetBool("Estado",false);f12.GetComponent<Animator>().SetBool("Estado",false);
		f13.GetComponent<Animator>().SetBool("Estado",false);f14.GetComponent<Animator>().SetBool("Estado",false);
		f15.GetComponent<Animator>().SetBool("Estado",false);
		for(int i=0;i<piezas.Length;i++){
			piezas[i]=-1;
		}
		onFichaPulsada (j);
	}

	/// <summary>
	/// Writes the chosen tiles as zero-based indices to Pieza1..Pieza3 in ascending order, leaving
	/// -1 in unused slots; e.g. tiles 2, 5 and 9 give 1, 4 and 8. It also sets game mode 2 and
	/// destroys the menu music object, then shows an interstitial unless REMOVE_ADS is nonzero,
	/// before GameScene loads.
	/// </summary>
	public void startTimeAttack(){
		Destroy(GameObject.Find ("Musica"));
		EstadoJuego.estadoJuego.modoJuego = 2;
		if (!colorSelect)
			EstadoJuego.estadoJuego.color = 0;
		// Reset first so slots not filled below read -1; with no tile tapped, all three stay -1.
		PlayerPrefs.SetInt ("Pieza1", -1);
		PlayerPrefs.SetInt ("Pieza2", -1);
		PlayerPrefs.SetInt ("Pieza3", -1);
		bool a = false, b = false;
		for (int i=0; i<piezas.Length; i++) {
			if (piezas[i]==1){
				if(!a){
					PlayerPrefs.SetInt ("Pieza1", i);
					a=true;
				}else if(!b){
					PlayerPrefs.SetInt ("Pieza2", i);
					b=true;
				}else {
					PlayerPrefs.SetInt ("Pieza3", i);
				}
			} 
		}

		if(PlayerPrefs.GetInt("REMOVE_ADS",0)==0)
			admob.ShowInterstitial();
		Application.LoadLevel ("GameScene");
	}
	/// <summary>
	/// Returns to the main menu without saving any selection.
	/// </summary>
	public void cancel(){
		Application.LoadLevel ("MenuInicial");
	}
}
