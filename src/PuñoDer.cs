/*
 * Moves a fist back and forth between two target objects, easing toward each one, while its shadow
 * darkens as it rises and fades as it falls. Each spike it touches costs one of its three lives
 * and is switched off, and when the lives reach zero the fist switches itself off.
 */
using UnityEngine;

public class PuñoDer : MonoBehaviour
{
    [SerializeField]
    private GameObject objetivo1;
    [SerializeField]
    private GameObject objetivo2;
    [SerializeField]
    private float velocidadCaida;
    [SerializeField]
    private float velocidadSubida;
    [SerializeField]
    private SpriteRenderer sombra;

    private Vector3 newPosition;
    private Color colorSiguiente;
    private float velocidad;
    private Color colorAbajo;
    private Color colorArriba;

    private int vidaPuño = 3;
    void Awake()
    {
        // velocidad starts at zero, so the fist only begins moving if it is placed on one of the
        // targets; Unity's Vector3 == treats positions that are nearly equal as equal.
        newPosition = transform.position;
        colorAbajo = new Color(0, 0, 0, 0);
        colorArriba = new Color(0, 0, 0, 0.6f);
    }

    
    void Update()
    {
        PositionChanging();
    }

    private void PositionChanging()
    {
        Vector3 position1 = objetivo1.transform.position;
        Vector3 position2 = objetivo2.transform.position;

        if (transform.position == position2)
        {
            newPosition = position1;
            velocidad = velocidadSubida;
            colorSiguiente = colorArriba;

        }
        if (transform.position == position1)
        {
            newPosition = position2;
            velocidad = velocidadCaida;
            colorSiguiente = colorAbajo;
        }

        // Each frame covers deltaTime times velocidad of the remaining distance, so velocidad 5
        // with a 0.02 step covers 10 percent; the fist slows near the target until the
        // near-equality check turns it around.
        transform.position = Vector3.LerpUnclamped(transform.position, newPosition, Time.deltaTime * velocidad);
        sombra.color = Color.Lerp(sombra.color, colorSiguiente, Time.deltaTime * velocidad);

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Spikes"))
        {
            Debug.Log("Daño");
            vidaPuño--;

            if (vidaPuño == 0)
            {
                gameObject.SetActive(false);
            }
            // Turning the spike off means each spike can cost only one life.
            collision.gameObject.SetActive(false);
        }
    }
}
