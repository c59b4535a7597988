/*
 * Controls the eagle form with the axis inputs and hands control back to the soul when E is
 * pressed. FixedUpdate moves the transform directly by axis times step time times a separate force
 * per axis, and flips the sprite to face the input. CambiarAlma disables this component and clears
 * the animal and eagle flags on the Alma singleton. It then enables MovimientoAlma, drops the soul
 * where the eagle was, returns the eagle to its start position and points the camera at the soul.
 */
using UnityEngine;

public class Aguila : MonoBehaviour
{
    [SerializeField]
    private float fuerzaHorizontal;
    [SerializeField]
    private float fuerzaVertical;
    [SerializeField]
    private MovimientoAlma movimientoAlma;
    [SerializeField]
    private GameObject alma;
    [SerializeField]
    private CamaraPersigue camara;

    private Vector3 velocidad = Vector3.zero;
    private Vector3 posicionObjetivo;
    private Vector3 posInicial;
    /// <summary>
    /// Captured in Start so that the down boost below can restore the configured value.
    /// </summary>
    private float fuerzaVerticalInicial;
    private float stamina;
    private bool bajando = false;

    public Transform groundCheck;
    public bool grounded = false;

    void Start()
    {
        fuerzaVerticalInicial = fuerzaVertical;
        posInicial = transform.position;
    }

    void Update()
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
        GetComponent<Aguila>().enabled = false;
        Alma.Instance.esAnimal = false;
        Alma.Instance.esAguila = false;
        movimientoAlma.enabled = true;
        Alma.Instance.transform.position = gameObject.transform.position;
        gameObject.transform.position = posInicial;

        camara.sigue = alma;
        SoundManager.Instance.AlmaFlotando();
    }

    void FixedUpdate()
    {
        Vector3 posActual = gameObject.transform.position;
        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");

        // Pressing down adds 1 to the vertical force until up is pressed; bajando stops the boost
        // from stacking on later steps, so a force of 3 becomes 4 and stays 4.
        if (y < 0 && !bajando)
        {
            fuerzaVertical = fuerzaVerticalInicial + 1;
            bajando = true;

        }

        if (y > 0 && bajando)
        {
            fuerzaVertical = fuerzaVerticalInicial;
            bajando = false;
        }

        // With no horizontal input both checks run, and the second one leaves flipX false.
        if (x <= 0)
            GetComponent<SpriteRenderer>().flipX = true;

        if (x >= 0)
            GetComponent<SpriteRenderer>().flipX = false;

        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so fuerzaHorizontal 5 with
        // full right input and a 0.02 step moves the eagle 0.1 units per step.
        gameObject.transform.position = new Vector3(posActual.x + (x * Time.deltaTime * fuerzaHorizontal), posActual.y + (y * Time.deltaTime * fuerzaVertical));
    }




}
