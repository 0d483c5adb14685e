/*
 * A board cell that shows its state through the Animator and a spawned label, and reports its i, j
 * to the GridScript on "Grid" when clicked.
 */
using UnityEngine;

public class CasillaScript : MonoBehaviour {

	public int i, j, estado;
	private GameObject tablero;
	public GameObject texto;
	private Animator animator;

	void Awake () {

		animator = GetComponent<Animator>();
		tablero = GameObject.Find ("Grid");
		// The prefab reference is replaced by the spawned instance at z -0.51, and setEstado later
		// writes to that instance.
		texto = Instantiate(texto,new Vector3(transform.position.x,transform.position.y,-0.51f),Quaternion.identity);
    }


	void Start () {

	}

	public void setEstado(int estado){
		this.estado = estado;
		animator.SetInteger ("Estado", estado);
		texto.GetComponent<TextMesh>().text = estado.ToString ();
	}

	// Update is called once per frame
	void Update () {
	}

	void OnMouseDown () {
		GridScript grid = tablero.GetComponent<GridScript>();
		grid.onCasillaPulsada (i,j);
	}
}
