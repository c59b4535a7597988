/*
 * Trigger zone where the soul can possess the animal named by animalCambio. Entering as "Player"
 * while not possessing arms puedeCambiar. Update then fades the prompt in and, on Q, dispatches to
 * the matching Cambio method, and leaving disarms the zone. Each Cambio method requires full
 * stamina, sets the Alma flags, disables soul movement, moves the soul to the animal and retargets
 * the camera. The eagle change also starts the third-level stalactite waves.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZonaCambio : MonoBehaviour
{
    [SerializeField]
    private string animalCambio;

    bool puedeCambiar;

    [SerializeField]
    private GameObject perro;
    [SerializeField]
    private GameObject aguila;
    [SerializeField]
    private GameObject pulpo;

    [SerializeField]
    private MovimientoAlma movimientoAlma;
    [SerializeField]
    private Text txtCambioPersonaje;
    [SerializeField]
    private CamaraPersigue camara;
    [SerializeField]
    private TercerNivel tercerNivel;
    // Start is called before the first frame update
    void Start()
    {
        // The prompt starts invisible so CrossFadeAlpha has something to fade from.
        txtCambioPersonaje.GetComponent<CanvasRenderer>().SetAlpha(0f);
        perro.GetComponent<Perro>().enabled = false;
        aguila.GetComponent<Aguila>().enabled = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (puedeCambiar)
        {
            txtCambioPersonaje.CrossFadeAlpha(1f, .5f, true);

            // The esAnimal check stops a second possession while an animal is already active.
            if (Input.GetKeyDown(KeyCode.Q) && !Alma.Instance.esAnimal)
            {
                Debug.Log("Cambio");
                switch (animalCambio)
                {
                    case "Perro":
                        CambioPerro();
                        break;
                    case "Aguila":
                        CambioAguila();
                        break;
                    case "Pulpo":
                        CambioPulpo();
                        break;
                    // Any name other than the three does nothing, but the prompt still fades out.
                    default:
                        break;
                }
                txtCambioPersonaje.CrossFadeAlpha(0f, .5f, true);
            }
        }
    }

    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !Alma.Instance.esAnimal)
        {
            puedeCambiar = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Runs for any collider that leaves, not only the player.
        txtCambioPersonaje.CrossFadeAlpha(0f, .5f, true);
        puedeCambiar = false;
    
    }

    private void CambioPerro()
    {
        // Only full stamina (120 or more) allows the change, so a recently released animal must
        // recharge first.
        if (StaminaAnimal.staminaPerro >= 120)
        {
            perro.GetComponent<Perro>().enabled = true;
            Alma.Instance.esAnimal = true;
            Alma.Instance.esPerro = true;
            movimientoAlma.enabled = false;
            Alma.Instance.transform.position = perro.transform.position;
            camara.sigue = perro;
            SoundManager.Instance.LlamadoLobo();
        }
    }

    private void CambioAguila()
    {
        if (StaminaAnimal.staminaAguila >= 120)
        {
            aguila.GetComponent<Aguila>().enabled = true;
            Alma.Instance.esAnimal = true;
            Alma.Instance.esAguila = true;
            movimientoAlma.enabled = false;
            Alma.Instance.transform.position = aguila.transform.position;
            camara.sigue = aguila;
            SoundManager.Instance.Vuelo();
            // Creates the stalactites and starts the waves each time the eagle is taken.
            tercerNivel.ResetLevel();

        }
    }

    private void CambioPulpo()
    {
        if (StaminaAnimal.staminaPulpo >= 120)
        {
            pulpo.GetComponent<Pulpo>().enabled = true;
            Alma.Instance.esAnimal = true;
            Alma.Instance.esPulpo = true;
            movimientoAlma.enabled = false;
            Alma.Instance.transform.position = pulpo.transform.position;
            camara.sigue = pulpo;
        }
    }
}
