/*
 * Abstract base for step-by-step movement. Mov linecasts one step ahead against the Bloqueo layers
 * and, if nothing is in the way, glides there with a coroutine. TiempoMov wraps Mov, and when the
 * step is blocked by an object carrying a component of type T, it passes that component to the
 * subclass's EnMovimiento. A subclass that overrides Start must call base.Start, because Mov and
 * the glide use the collider and rigidbody cached there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class MoverObjeto : MonoBehaviour
{
    public LayerMask Bloqueo;

    private BoxCollider2D boxcollider;
    private Rigidbody2D rb2d;
    private float velocidad;

    /// <summary>
    /// Read only once, in Start; the glide speed is its inverse, so 0.1 gives 10 units per second.
    /// </summary>
    public float Movimiento = 0.1f;

    protected virtual void Start()
    {

        boxcollider = GetComponent<BoxCollider2D>();
        rb2d = GetComponent<Rigidbody2D>();
        velocidad = 1 / Movimiento;
    }

    protected IEnumerator MovimientoSuave(Vector3 destino)
    {
        float Distancia = (transform.position - destino).sqrMagnitude;

        // Moves the rigidbody one frame's step at a time and yields between steps, ending once the
        // squared distance to the goal is at most float.Epsilon.
        while (Distancia > float.Epsilon)
        {
            Vector3 nuevaPosicion = Vector3.MoveTowards(rb2d.position, destino, velocidad * Time.deltaTime);
            rb2d.MovePosition(nuevaPosicion);
            Distancia = (transform.position - destino).sqrMagnitude;
            yield return null;
        }
    }

    protected bool Mov(int Xdir, int YDir, out RaycastHit2D golpe)
    {
        Vector2 Start = transform.position;
        Vector2 End = Start + new Vector2(Xdir, YDir);
        // The mover's own collider is turned off during the linecast so the ray cannot hit the
        // mover itself.
        boxcollider.enabled = false;
        golpe = Physics2D.Linecast(Start, End, Bloqueo);
        boxcollider.enabled = true;

        if (golpe.transform == null)
        {
            StartCoroutine(MovimientoSuave(End));
            return true;
        }

        return false;
    }

    protected virtual void TiempoMov<T>(int xDir, int yDir) where T : Component
    {
        RaycastHit2D golpe;
        bool puedeMoverse = Mov(xDir, yDir, out golpe);

        // When the step was clear, movement has already started and there is nothing to report.
        if (golpe.transform == null)
            return;

        T objetoGolpeado = golpe.transform.GetComponent<T>();

        if (!puedeMoverse && objetoGolpeado != null)

            EnMovimiento(objetoGolpeado);


    }
    private void Update()
    {

    }

    protected abstract void EnMovimiento<T>(T Component) where T : Component;

}
