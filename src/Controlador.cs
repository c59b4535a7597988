/*
 * Counts the items the player has collected and settles what happens when the player touches the
 * PrimerNivel hole.
 */
using UnityEngine;

public class Controlador : MonoBehaviour
{
    public int cantidadRecogida;

    public GameObject indicador;
    public GameObject hueco;
    public int vidaPie = 3;

    /// <summary>
    /// Every pickup shows the indicator, whatever the amount.
    /// </summary>
    public void RecogerObjeto(int cantidad)
    {
        cantidadRecogida += cantidad;
        indicador.SetActive(true);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<PrimerNivel>() != null)
        {
            // While the hole is vulnerable, a hit spends one item and one of the three vidaPie and
            // hides the indicator; with no items it does nothing. When the hole is not vulnerable,
            // a hit takes 20 from the shared static staminaPulpo.
            if (collision.gameObject.GetComponent<PrimerNivel>().vulnerable == true && cantidadRecogida > 0)
            {
                if(vidaPie > 0 && cantidadRecogida > 0)
                {
                    cantidadRecogida--;
                    vidaPie--;
                    indicador.SetActive(false);
                    Debug.Log("QuitoVidaPier");     
                }
            }
            else if(collision.gameObject.GetComponent<PrimerNivel>().vulnerable == false)
            {
                StaminaAnimal.staminaPulpo -= 20;
            }
        }
    }
}
