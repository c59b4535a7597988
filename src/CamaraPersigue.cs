/*
 * Makes the camera follow the object in sigue smoothly while keeping it inside a rectangle.
 */
using UnityEngine;

public class CamaraPersigue : MonoBehaviour
{
    public GameObject sigue;
    public Vector2 mincamara;
    public Vector2 maxcamposicion;
    public float delay;
    public Vector2 velocidad;

    void FixedUpdate()
    {                   //   X    =  mira al camarografo  / mira al observado / velocidad / retardo
        float posX = Mathf.SmoothDamp(transform.position.x, sigue.transform.position.x, ref velocidad.x, delay);
        // Aims 2.5 units above the target; SmoothDamp keeps each axis's speed in velocidad between
        // calls, and delay is roughly the time it takes to catch up.
        float posY = Mathf.SmoothDamp(transform.position.y, sigue.transform.position.y + 2.5f, ref velocidad.y, delay);

        // Clamping comes after smoothing so the edges hold firm, and z is copied so the camera's
        // depth never changes.
        transform.position = new Vector3(Mathf.Clamp(posX, mincamara.x, maxcamposicion.x),
            Mathf.Clamp(posY, mincamara.y, maxcamposicion.y), transform.position.z);
    }
}
