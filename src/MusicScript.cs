/*
 * Keeps the first music object alive across scene loads and destroys any later duplicate.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour {
	public static MusicScript musica;

	// Use this for initialization
	private void Awake()
	{
		if( musica == null )
		{
			musica = this;
			DontDestroyOnLoad(this.gameObject);
		}
		
		else if( musica != this )
			Destroy( this.gameObject );
	}
}
