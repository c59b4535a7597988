/*
 * Spawns movable objects at up to three fixed spots and counts hand hits. GeneracionObjetos runs
 * at Start and reschedules itself every three seconds. Each run picks one spot at random and
 * spawns there only if that spot is free and the active count is below numObjetosTotales. A spawn
 * that brings the count to exactly three marks every spot free again. Any trigger entry lowers the
 * active count and disables this object, and ManoGolem entries also add damage for the matching
 * hand.
 */
using UnityEngine;

public class SegundoNivel : MonoBehaviour
{

    [SerializeField]
    private GameObject objetoMovible;
    [SerializeField]
    private int numObjetosTotales;

    [SerializeField]
    private Vector2 posA;
    [SerializeField]
    private Vector2 posB;
    [SerializeField]
    private Vector2 posC;

    [SerializeField]
    private int objetosActivos;

    private bool pos1Activa;
    private bool pos2Activa;
    private bool pos3Activa;
    private int valorRandom1 = 1;
    private int valorRandom2 = 3;
    private int dañoManoIzq;
    private int dañoManoDer;

    void Start()
    {
        GeneracionObjetos();
    }

    public void GeneracionObjetos()
    {
        if (objetosActivos < numObjetosTotales)
        {

            // With int arguments Random.Range excludes the upper bound, so the roll is 1, 2 or 3
            // and default is never reached; a roll on an occupied spot spawns nothing that round.
            switch (Random.Range(1, 4))
            {
                case 1:
                    if (!pos1Activa)
                    {
                        Instantiate(objetoMovible, posA, Quaternion.identity);
                        objetosActivos += 1;
                        pos1Activa = true;
                    }

                    break;

                case 2:
                    if (!pos2Activa)
                    {
                        Instantiate(objetoMovible, posB, Quaternion.identity);
                        objetosActivos += 1;
                        pos2Activa = true;
                    }

                    break;

                case 3:

                    if (!pos3Activa)
                    {
                        Instantiate(objetoMovible, posC, Quaternion.identity);
                        objetosActivos += 1;
                        pos3Activa = true;
                    }

                    break;

                default:

                    break;
            }

            // Freeing the flags lets the spots be reused, so with numObjetosTotales 5 the fourth
            // and fifth objects land on spots that already hold one.
            if (objetosActivos == 3)
            {
                pos1Activa = false;
                pos2Activa = false;
                pos3Activa = false;

            }
        }

        
        // Scheduled outside the if, so the loop keeps running even when the cap is reached.
        Invoke("GeneracionObjetos", 3);
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("ManoGolem"))
        {
            
            // Matches the exact GameObject name, so a hand with any other name is not counted.
            if (collision.name == "ManoIzq")
            {
                DañoGolem("ManoIzq");
                
            }

            if (collision.name == "ManoDer")
            {
                DañoGolem("ManoDer");
               
            }

            Debug.Log("DañoMano");
        }
        objetosActivos -= 1;
        gameObject.SetActive(false);
    }

    void DañoGolem(string mano)
    {
        // Each hand's damage count stops at 2.
        if (mano == "ManoIzq" && dañoManoIzq < 2) dañoManoIzq += 1;
        if (mano == "ManoDer" && dañoManoDer < 2) dañoManoDer += 1;

    }
}
