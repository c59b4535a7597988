/*
 * Switches the hole between vulnerable and dangerous every five seconds and tints its sprite to
 * match; Controlador reads vulnerable when the player touches the hole.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PrimerNivel : MonoBehaviour
{
    [SerializeField]
    private Color colorVulnerable, colorPeligro;

  
    [SerializeField]
    private SpriteRenderer spriteHueco;

    public bool vulnerable;
    void Start()
    {
        // Begins in the vulnerable state; each coroutine starts the other when it ends, so one
        // full cycle lasts 10 seconds.
        StartCoroutine(EstadoVulnerable());
    }

    IEnumerator EstadoPeligro()
    {
        
        Debug.Log("Peligro");
        vulnerable = false;
        spriteHueco.color = colorPeligro;
        yield return new WaitForSeconds(5);
        StartCoroutine(EstadoVulnerable());
    }

    IEnumerator EstadoVulnerable()
    {
       
        Debug.Log("Vulnerable");
        vulnerable = true;
        spriteHueco.color = colorVulnerable;
        yield return new WaitForSeconds(5);
        StartCoroutine(EstadoPeligro());
    }
}
