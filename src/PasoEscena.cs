/*
 * Loads the scene named in level when an object tagged "Animal" collides with this one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PasoEscena : MonoBehaviour
{

    public string level = "Nivel1";

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Animal")
        {
            SceneManager.LoadScene(level);
            Debug.Log("Me tocaste");
        }
    }
}
