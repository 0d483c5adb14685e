/*
 * Awake tints a map tile from saved progress. It reads the PlayerPrefs int keyed by the tile
 * number, picks a colour pair by which band of thirty the number falls in, chooses within the pair
 * by whether the state is zero, and sends the state to the Animator.
 */
using UnityEngine;
using UnityEngine.UI;
public class CasillaMapa : MonoBehaviour {

	private Animator animator;
	public int numCasilla=1;

	// Use this for initialization
  
	void Awake () {
		animator = GetComponent<Animator>();
		int estado = PlayerPrefs.GetInt (numCasilla.ToString(), 0);
		// Tile 1 with no saved state is set to state 1 and saved under key "1", so it never reads
		// as zero.
		if (numCasilla == 1 && estado == 0) {
			estado = 1;
			PlayerPrefs.SetInt ("1",1);
		}
		if(numCasilla <= 30){
			if(estado == 0){
				GetComponent<Image>().color = new Color(0.23f,0.84f,0.58f);
			}else{
				GetComponent<Image> ().color = new Color (0f, 0.4f, 0.32f);
			}
		}else if (numCasilla <= 60) {
			if(estado == 0){
				GetComponent<Image>().color = new Color(0.23f,0.79f,0.92f);
			}else{
				GetComponent<Image> ().color = new Color (0f,0.33f,0.62f);
			}
			
		}else if (numCasilla <= 90) {
			if(estado == 0){
				GetComponent<Image>().color = new Color(1f,0.55f,0.76f);
			}else{
				GetComponent<Image> ().color = new Color (0.63f, 0.14f, 0.58f);
			}
			
		}else if (numCasilla <= 120) {
			if(estado == 0){
				GetComponent<Image>().color = new Color(1f,0.71f,0.0f);
			}else{
				GetComponent<Image> ().color = new Color (0.76f, 0.17f, 0.0f);
			}
		}	

		// Numbers above 120 keep their existing colour but still get the state.
		animator.SetInteger ("Estado", estado);
    }

	// Update is called once per frame
	void Update () {
	}
}
