/*
 * Chases the object tagged "FPS" while it is within visionRadius, and otherwise walks back to its
 * spawn point.
 */
using UnityEngine;

public class Enemigo : MonoBehaviour
{
    public float visionRadius;
    public float speed;

    private Vector3 direccion;
    private Animator enem;
    private GameObject player;

    public float vidaMax = 100;

    private Vector3 initialPosition;

    // Start is called before the first frame update
    void Start()
    {
        // Looked up once at start, and Update relies on this lookup having found a tagged object.
        player = GameObject.FindGameObjectWithTag("FPS");
        initialPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 targetPosition = initialPosition;

        float distancePlayer = Vector3.Distance(player.transform.position, transform.position);

        if (distancePlayer < visionRadius)
        {
            targetPosition = player.transform.position;
        }

        float step = speed * Time.deltaTime;

        // MoveTowards never passes the target, so the enemy stops exactly on it; speed 3 at 60 fps
        // covers 0.05 units per frame.
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, step);

        Debug.DrawLine(transform.position, targetPosition, Color.white);
    }

    /// <summary>
    /// Draws the vision radius in the Scene view only.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, visionRadius);
    }

   
}
