/*
 * Fades the main menu in, opens and closes the credits panel through its Animator's "Creditos"
 * bool, and starts the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mainmenu : MonoBehaviour
{

    private CanvasGroup canvasGroup;

    [SerializeField] private float velocidad;
    [SerializeField] private Image creditos;
    private void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
    }

    private void Update()
    {
        // Alpha grows every frame with no check; velocidad 1 reaches full opacity after one
        // second.
        canvasGroup.alpha += Time.deltaTime * velocidad;

        if (Input.GetKeyDown(KeyCode.Escape))
            creditos.GetComponent<Animator>().SetBool("Creditos", false);
    }
    public void Jugar()
    {
        // Loads the scene by name, so "Tutorial" must exist in the build settings.
        SceneManager.LoadScene("Tutorial");
    }
    public void Creditos()
    {
        creditos.GetComponent<Animator>().SetBool("Creditos", true);
    }

}
