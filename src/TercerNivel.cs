/*
 * Spawns a row of stalactite copies and drops two random ones every three seconds for several
 * waves. ResetLevel fills the array from the template, then runs Oleadas, which calls Lanzar.
 * Lanzar turns off kinematic mode so gravity takes over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TercerNivel : MonoBehaviour
{
    [SerializeField]
    GameObject[] estalagmitas;
    [SerializeField]
    GameObject estalagmita;
    [SerializeField]
    private int numEstalagmitas;
    Vector3 posInicial;
    [SerializeField]
    private float distancia;
    [SerializeField]
    private float velocidadCaida;
    [SerializeField]
    private float posFinalCaida;
    [SerializeField]
    private int numOleadas;
    [SerializeField]
    private SonidosFondo sonidosFondo;
    float distanciaInicial;
  

    private void Start()
    {
        // Start must run before ResetLevel, because the array and spacing are set up here.
        estalagmitas = new GameObject[numEstalagmitas];
        posInicial = estalagmita.transform.position;
        distanciaInicial = distancia;
    }

    public void ResetLevel()
    {
        CrearEstalagmitas();
        StartCoroutine(Oleadas());
        // The coroutine runs up to its first yield before this line. The first loop check uses the
        // inspector count, and later checks use 10.
        numOleadas = 10;
    }

    private void CrearEstalagmitas()
    {
        //creamos las estalagmitas con una posicion inicial;
        for (int i = 0; i < numEstalagmitas; i++)
        {
            estalagmitas[i] = Instantiate(estalagmita, new Vector3(posInicial.x+distancia,posInicial.y, posInicial.z), Quaternion.identity);
            // With distanciaInicial 2 and a start x of 0, copies land at x 2, 4 and 6. distancia
            // is not reset, so another call continues further right.
            distancia += distanciaInicial;
        }
    }

    IEnumerator Oleadas()
    {
        for (int j = 0; j < numOleadas; j++)
        {
            Lanzar();
            yield return new WaitForSeconds(3);
        }
    }

    //Hace caer aleatoriamente 2 estalagmitas a la vez
    private void Lanzar()
    {
        sonidosFondo.EscalagmitaBreak();
        int random = Random.Range(0, numEstalagmitas);
        estalagmitas[random].GetComponent<Rigidbody2D>().isKinematic = false;
        int random2 = Random.Range(0, numEstalagmitas);
        estalagmitas[random2].GetComponent<Rigidbody2D>().isKinematic = false;
    }
}
