/*
 * Tutorial change zone with the same enter, prompt, Q and stamina flow, but it drives
 * AguilaTutorial and PulpoTutorial and triggers no level events. Start hides the prompt and
 * disables all three animal controllers so none moves before possession. Each Cambio method checks
 * for full stamina, sets esAnimal and the animal flag on Alma, turns off MovimientoAlma, moves the
 * soul onto the animal and makes the camera follow it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZonaCambioTutorial : MonoBehaviour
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

    // Start is called before the first frame update
    void Start()
    {
        txtCambioPersonaje.GetComponent<CanvasRenderer>().SetAlpha(0f);
        perro.GetComponent<Perro>().enabled = false;
        aguila.GetComponent<AguilaTutorial>().enabled = false;
        pulpo.GetComponent<PulpoTutorial>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (puedeCambiar)
        {
            txtCambioPersonaje.CrossFadeAlpha(1f, .5f, true);

            // Without the esAnimal check, pressing Q inside the zone could possess a second animal
            // while one is active.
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
                    default:
                        break;
                }
                // Fades the prompt after any Q press, whether or not a change happened.
                txtCambioPersonaje.CrossFadeAlpha(0f, .5f, true);
            }
        }
    }

    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A soul that enters while possessing cannot arm the zone. It must leave and enter again
        // after release.
        if (collision.CompareTag("Player") && !Alma.Instance.esAnimal)
        {
            puedeCambiar = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        txtCambioPersonaje.CrossFadeAlpha(0f, .5f, true);
        // Any collider that leaves disarms the zone.
        puedeCambiar = false;
    }

    private void CambioPerro()
    {
        // Stamina refills at one unit per second, so after a full drain the dog needs about two
        // minutes before it can be taken again.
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
            aguila.GetComponent<AguilaTutorial>().enabled = true;
            Alma.Instance.esAnimal = true;
            Alma.Instance.esAguila = true;
            movimientoAlma.enabled = false;
            Alma.Instance.transform.position = aguila.transform.position;
            camara.sigue = aguila;
            // Only the eagle and dog changes play sounds; the octopus change is silent.
            SoundManager.Instance.Vuelo();
        }
    }

    private void CambioPulpo()
    {
        if (StaminaAnimal.staminaPulpo >= 120)
        {
            pulpo.GetComponent<PulpoTutorial>().enabled = true;
            Alma.Instance.esAnimal = true;
            Alma.Instance.esPulpo = true;
            movimientoAlma.enabled = false;
            Alma.Instance.transform.position = pulpo.transform.position;
            camara.sigue = pulpo;
        }
    }
}
