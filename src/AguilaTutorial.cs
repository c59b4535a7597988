/*
 * Moves the tutorial eagle straight from the keyboard axes each physics step and, on E, returns
 * control to the soul. Start caches the start position and vertical speed. CambiarAlma clears the
 * Alma flags, re-enables MovimientoAlma, places the soul where the eagle was, sends the eagle back
 * to its start and makes the camera follow the soul.
 */
using UnityEngine;

public class AguilaTutorial : MonoBehaviour
{
    [SerializeField]
    private float fuerzaHorizontal;
    [SerializeField]
    private float fuerzaVertical;
    /// <summary>
    /// Saved in Start so the descent boost can be undone.
    /// </summary>
    private float fuerzaVerticalInicial;
    private Vector3 velocidad = Vector3.zero;
    [SerializeField]
    private MovimientoAlma movimientoAlma;
    [SerializeField]
    private GameObject alma;
    [SerializeField]
    private CamaraPersigue camara;

    private Vector3 posicionObjetivo;
    private Vector3 posInicial;

    private float stamina;
    private bool bajando = false;

    public Transform groundCheck; //Componente que indica donde empieza la linea de deteccion del suelo

    public bool grounded; //Determina si esta tocando con el suelo o no

    void Start()
    {
        fuerzaVerticalInicial = fuerzaVertical;
        posInicial = transform.position;
    }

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
    }
    

    public void CambiarAlma()
    {
        GetComponent<AguilaTutorial>().enabled = false;
        Alma.Instance.esAnimal = false;
        Alma.Instance.esAguila = false;
        movimientoAlma.enabled = true;
        // The soul takes the eagle's position before the eagle snaps back.
        Alma.Instance.transform.position = transform.position;
        transform.position = posInicial;
        camara.sigue = alma;
        SoundManager.Instance.AlmaFlotando();
    }

    private void FixedUpdate()
    {
        Vector3 posicionActual = transform.position;
        float charMoveX = Input.GetAxis("Horizontal");
        float charMoveY = Input.GetAxis("Vertical");

        // Pressing down raises the vertical speed by one; pressing up afterwards restores it.
        if (charMoveY < 0 && !bajando)
        {
            // Example: with 3 at start, vertical speed is 4 until up is pressed.
            fuerzaVertical = fuerzaVerticalInicial + 1;
            bajando = true;
        }

        if (charMoveY > 0 && bajando)
        {
            fuerzaVertical = fuerzaVerticalInicial;
            bajando = false;
        }

        // At zero input both checks pass and the second one wins, so the sprite ends unflipped.
        if (charMoveX <= 0)
        {
            GetComponent<SpriteRenderer>().flipX = true;
        }
        if (charMoveX >= 0)
        {
            GetComponent<SpriteRenderer>().flipX = false;

        }
        // Moves by transform, not by physics; input 1, a 0.02 step and fuerzaHorizontal 5 give 0.1
        // units per step. z becomes 0.
        transform.position = new Vector3(posicionActual.x + charMoveX * Time.deltaTime * fuerzaHorizontal, posicionActual.y + charMoveY * Time.deltaTime * fuerzaVertical);
    }

}
