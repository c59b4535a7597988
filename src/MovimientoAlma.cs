/*
 * Moves the soul freely with the axis inputs while enabled; the animal scripts enable it when
 * control returns to the soul.
 */
using UnityEngine;

public class MovimientoAlma : MonoBehaviour
{
    private Vector3 velocidad = Vector3.zero;

    [SerializeField]
    private float fuerza;

    private Vector3 posicionObjetivo;

    void Start()
    {
         // Invoke calls the method by name, so renaming SonidoAlmaInicial silently stops the
         // delayed sound.
         Invoke("SonidoAlmaInicial", 1f);
    }

    private void SonidoAlmaInicial()
    {
        SoundManager.Instance.AlmaFlotando();
    }

    void FixedUpdate()
    {
        Vector3 posActual = gameObject.transform.position;
        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");
        // Uses the same speed on both axes; fuerza 4 with a 0.02 step moves 0.08 units.
        gameObject.transform.position = new Vector3(posActual.x + (x * Time.deltaTime * fuerza), posActual.y + (y * Time.deltaTime * fuerza));


        
    }

    

    

  
}
