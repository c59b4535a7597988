/*
 * Tutorial octopus control. FixedUpdate moves it freely on both axes at one speed, E hands control
 * back to the soul through CambiarAlma, and entering a "Hueco" trigger lowers the Controlador
 * count on the same object.
 */
using UnityEngine;

public class PulpoTutorial : MonoBehaviour
{
    [SerializeField]
    private float fuerza;
    [SerializeField]
    private MovimientoAlma movimientoAlma;
    [SerializeField]
    private CamaraPersigue camara;
    public Transform groundCheck; //Componente que indica donde empieza la linea de deteccion del suelo
    
    public bool grounded; //Determina si esta tocando con el suelo o no

    private Vector3 posicionObjetivo;
    private Vector3 posInicial;
    private Vector3 velocidad = Vector3.zero;
    [SerializeField]
    private GameObject alma;

    private void Awake()
    {
        // Recorded in Awake so CambiarAlma can return the octopus here after each possession.
        posInicial = transform.position;
    }

    void FixedUpdate()
    {
        Vector3 posicionActual = transform.position;
        float charMoveX = Input.GetAxis("Horizontal");//-1 y 1
        float charMoveY = Input.GetAxis("Vertical");//-1 y 1

        // Both axes use the same speed, so full diagonal input (1, 1) covers about 1.41 times the
        // distance of straight input.
        transform.position = new Vector3(posicionActual.x + charMoveX * Time.deltaTime * fuerza, posicionActual.y + charMoveY * Time.deltaTime * fuerza);
    }
     

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            CambiarAlma();
        }   
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Suelo"))
        {
            grounded = true;
        }
        if (collision.gameObject.CompareTag("Spikes"))
        {
        }
    }

    public void CambiarAlma()
    {
        // Disabling this component stops both FixedUpdate and Update, so input no longer moves the
        // octopus until a change zone enables it again.
        GetComponent<PulpoTutorial>().enabled = false;
        Alma.Instance.esAnimal = false;
        Alma.Instance.esPulpo = false;
        movimientoAlma.enabled = true;
        Alma.Instance.transform.position = transform.position;
        transform.position = posInicial;
        camara.sigue = alma;
        SoundManager.Instance.AlmaFlotando();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Hueco"))
        {
            // Needs a Controlador component on this same GameObject.
            GetComponent<Controlador>().cantidadRecogida--;
        }
    }
}
