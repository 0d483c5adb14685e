/*
 * Keeps an integer state and mirrors it into the Animator's "Estado" parameter.
 */
using UnityEngine;

public class Pista : MonoBehaviour
{
    public int estado;

    private Animator animator;

    private void Awake()
    {
        // Cached in Awake, so setEstado can be called before Start.
        animator = GetComponent<Animator>();
    }

    private void Start() { }

    public void setEstado(int estado)
    {
        this.estado = estado;
        animator.SetInteger("Estado", estado);
    }
}
