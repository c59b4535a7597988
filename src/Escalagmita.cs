/*
 * A stalactite hazard: it returns to its start and freezes when it reaches its catcher trigger,
 * and it drains eagle stamina when it hits an animal.
 */
using UnityEngine;

public class Escalagmita : MonoBehaviour
{
    public Vector3 posInicial;
    private Rigidbody2D rbody;

    [SerializeField] private float maxSpeed;
    [SerializeField] StaminaAnimal staminaMurcielago;

    private void OnEnable()
    {
        // Recorded each time the object is enabled, so the reset point is wherever it stood when
        // last enabled.
        posInicial = transform.position;
        rbody = GetComponent<Rigidbody2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("ColliderEscalagmita"))
        {
            transform.position = posInicial;
            // A static body ignores gravity and forces, so the stalactite stays put until
            // something changes its body type.
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            
        }

        // Both the tag and the Alma flag must hold, and each hit takes 20 from the static
        // staminaAguila.
        if (collision.CompareTag("Animal") && Alma.Instance.esAnimal)
        {
            SoundManager.Instance.DañoMurcielago();
            StaminaAnimal.staminaAguila -= 20;
        }
    }
}
