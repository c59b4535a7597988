/*
 * Controls the octopus form, moving it with the axis inputs at one speed on both axes, and hands
 * control back to the soul when E is pressed. CambiarAlma turns this component off and clears the
 * animal and octopus flags on the Alma singleton. It then enables MovimientoAlma, places the soul
 * where the octopus was, sends the octopus back to its Awake position and makes the camera follow
 * the soul.
 */
using UnityEngine;

public class Pulpo : MonoBehaviour
{
    [SerializeField] private float fuerza;
    [SerializeField] private MovimientoAlma movimientoAlma;
    [SerializeField] private CamaraPersigue camara;
    [SerializeField] private GameObject alma;
    
    private Vector3 velocidad = Vector3.zero;
    private Vector3 posicionObjetivo;

    private Vector3 posInicial;

    public Transform groundCheck;
        public bool grounded = false;

    void Awake()
    { 
       // Taken in Awake, which runs even when the component starts disabled, so the return point
       // is always set.
       posInicial = transform.position;
    }
    void FixedUpdate()
    {
        Vector3 posActual = gameObject.transform.position;
        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");

        gameObject.transform.position = new Vector3(posActual.x + (x * Time.deltaTime * fuerza), posActual.y + (y * Time.deltaTime * fuerza));
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
            CambiarAlma();
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Suelo"))
            grounded = true;
    }

    public void CambiarAlma()
    {
        GetComponent<Pulpo>().enabled = false;
        Alma.Instance.esAnimal = false;
        Alma.Instance.esPulpo = false;
        movimientoAlma.enabled = true;
        Alma.Instance.transform.position = gameObject.transform.position;
        gameObject.transform.position = posInicial;

        camara.sigue = alma;
        SoundManager.Instance.AlmaFlotando();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Expects a Controlador on the same object; each entry into a Hueco trigger removes one
        // collected item, and nothing keeps the count from going below zero.
        if (collision.CompareTag("Hueco"))
            GetComponent<Controlador>().cantidadRecogida--;
    }


}
