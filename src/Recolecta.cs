/*
 * A pickup that gives cantidad to the Controlador on any object tagged "FPS" that touches it.
 */
using UnityEngine;

public class Recolecta : MonoBehaviour
{
    public  int cantidad = 1;

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("FPS"))
        {
             other.GetComponent<Controlador>().RecogerObjeto(cantidad);
            // The trigger path destroys the pickup, while the collision path below only
            // deactivates it.
            Destroy(gameObject);
            
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("FPS"))
        {
            collision.gameObject.GetComponent<Controlador>().RecogerObjeto(cantidad);
            gameObject.SetActive(false);
        }
    }
}
