/*
 * A board tile that keeps its index, piece number and selection state, mirrors the piece and
 * selection into Animator parameters, and passes mouse clicks to the GridScript on the object
 * named Grid, which Awake looks up. The shared EstadoJuego state decides the label colour while
 * the tile is selected.
 */
using UnityEngine;

public class FichaScript : MonoBehaviour {

	public int num;
	public int numPieza;
	public bool empty;
	public bool selected;
	public GameObject tablero;
	private Animator animator;
	public GameObject numFicha;

	// Use this for initialization
	void Awake () {
		animator = GetComponent<Animator>();
		tablero = GameObject.Find ("Grid");
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// When selected, the label colour follows the game mode. In mode 0 it depends on the screen
	/// number in bands of 30 (screen 75 falls in the above-60 band). In mode 1 it depends on the
	/// chosen colour index, and any index other than 0 to 2 takes the last branch. In any other
	/// mode the colour is left unchanged. Deselecting always sets grey.
	/// </summary>
	public void setSelected(bool selected){
		this.selected = selected;
		animator.SetBool ("Selected", selected);

		if (selected) {
			if(EstadoJuego.estadoJuego.modoJuego == 0){
				if(EstadoJuego.estadoJuego.numPantalla > 90){
					numFicha.GetComponent<TextMesh>().color = new Color(1f, 0.36f, 0f);
				}else if(EstadoJuego.estadoJuego.numPantalla > 60){
					numFicha.GetComponent<TextMesh>().color = new Color(0.9f, 0.32f, 0.62f);
				}else if(EstadoJuego.estadoJuego.numPantalla > 30){
					numFicha.GetComponent<TextMesh>().color = new Color(0f, 0.56f, 0.76f);
				}else{
					numFicha.GetComponent<TextMesh>().color = new Color(0f, 0.64f, 0.41f);
				}
			}else if(EstadoJuego.estadoJuego.modoJuego == 1){
				if(EstadoJuego.estadoJuego.color == 0){//verde
					numFicha.GetComponent<TextMesh>().color = new Color(0f, 0.64f, 0.41f);
				}else if(EstadoJuego.estadoJuego.color == 1){//azul
					numFicha.GetComponent<TextMesh>().color = new Color(0f, 0.56f, 0.76f);
				}else if(EstadoJuego.estadoJuego.color == 2){//rosa
					numFicha.GetComponent<TextMesh>().color = new Color(0.9f, 0.32f, 0.62f);
				}else{//naranja
					numFicha.GetComponent<TextMesh>().color = new Color(1f, 0.36f, 0f);
				}
			}

		}else{
			numFicha.GetComponent<TextMesh>().color = new Color(0.62f, 0.62f, 0.61f);
		}
	}

	/// <summary>
	/// Stores the piece and passes it to the Animator so the tile's look follows it.
	/// </summary>
	public void setPieza(int pieza){
		this.numPieza = pieza;
		animator.SetInteger ("NumPieza", pieza);
	}

	/// <summary>
	/// Despite the name, this only sets the label text and leaves numPieza untouched.
	/// </summary>
	public void setNumPieza(string num){
		numFicha.GetComponent<TextMesh>().text = num;
	}

	/// <summary>
	/// Reports this tile's num, not its piece, to the grid, so tablero must carry a GridScript.
	/// </summary>
	void OnMouseDown(){
		GridScript grid = tablero.GetComponent<GridScript>();
		grid.onFichaPulsada (num);
	
	}
	
}
