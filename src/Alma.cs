/*
 * Singleton that holds which form the player is in; the animal and hazard scripts read and write
 * it through Alma.Instance.
 */
using UnityEngine;


public class Alma : MonoBehaviour
{
    public bool esAnimal = false;
    public bool esPerro;
    public bool esAguila = false;
    public bool esPulpo = false;


    #region

    // ==== SINGLETON PATTERN ==== //
    private static Alma instance;

    private Alma() { }

    public static Alma Instance
    {
        get
        {
            // The getter only logs here, and callers still receive null.
            if (instance == null)
                Debug.LogError("Alma.Instance es nula pero se esta intentando accederla");
            return instance;
        }
    }

    /// <summary>
    /// The first instance to wake becomes the singleton, and any later copy destroys its whole
    /// GameObject at once.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
            instance = this;
        else if (this != instance)
            DestroyImmediate(gameObject);
    }
    #endregion

 

}
