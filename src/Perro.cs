/*
 * Moves the dog by the held Horizontal and Vertical axes on each physics step, and on E gives
 * control back to the soul, which reappears where the dog stood while the dog returns to where it
 * woke.
 */
using UnityEngine;

public class Perro : MonoBehaviour
{
    [SerializeField] private float fuerza;
    [SerializeField] private MovimientoAlma movimientoAlma;
    [SerializeField] private CamaraPersigue camara;
    [SerializeField] private GameObject alma;

    private Vector3 posInicial;

    void Awake()
    {
        // CambiarAlma sends the dog back here.
        posInicial = transform.position;
    }

    void FixedUpdate()
    {
        Vector3 posActual = gameObject.transform.position;
        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");

        // Each step moves axis × deltaTime × fuerza: with fuerza 5 and Horizontal held at 1, 1 ×
        // 0.02 × 5 gives 0.1 a step; z is reset to 0.
        gameObject.transform.position = new Vector3(posActual.x + (x * Time.deltaTime * fuerza), posActual.y + (y * Time.deltaTime * fuerza));
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
            CambiarAlma();
    }

    public void CambiarAlma()
    {
        GetComponent<Perro>().enabled = false;
        Alma.Instance.esAnimal = false;
        Alma.Instance.esPerro = false;
        movimientoAlma.enabled = true;
        // The soul takes the dog's spot before the dog is moved home.
        Alma.Instance.transform.position = gameObject.transform.position;
        gameObject.transform.position = posInicial;

        camara.sigue = alma;
        SoundManager.Instance.AlmaFlotando();
    }
}
