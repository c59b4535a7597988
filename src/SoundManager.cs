/*
 * Singleton that plays effects on its own AudioSource and swaps the background track on a separate
 * themeSound source. Awake keeps the first instance and destroys any later duplicate; the animal
 * and change-zone scripts call the effect methods when control switches.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private AudioSource sndManager;
    public AudioClip[] sonidos = new AudioClip[5];
    bool isPlaying;
    [SerializeField]
    private GameObject themeSound;

    #region Singleton
    private static SoundManager instance;
    private SoundManager() { }

    private void Start()
    {
        sndManager = GetComponent<AudioSource>();
    }

    public void AlmaFlotando()
    {
        sndManager.loop = true;
        sndManager.clip = sonidos[2];
        sndManager.Play();
        sndManager.pitch = 1;

        // The theme restarts only when it differs, so repeated returns to the soul keep the music
        // playing.
        if (themeSound.GetComponent<AudioSource>().clip != sonidos[6])
        {
            themeSound.GetComponent<AudioSource>().clip = sonidos[6];
            themeSound.GetComponent<AudioSource>().Play();
        }
    }

    public void LlamadoLobo()
    {
        sndManager.loop = false;
        sndManager.clip = sonidos[0];
        sndManager.Play();
        sndManager.pitch = 1;

        themeSound.GetComponent<AudioSource>().clip = sonidos[5];
        themeSound.GetComponent<AudioSource>().Play();
    }

    public void Vuelo()
    {
        sndManager.clip = sonidos[1];
        sndManager.Play();
        sndManager.loop = true;
        sndManager.pitch = 1.7f;
        // The other methods here reset pitch but not volume, so effects stay at 0.4 after the
        // first flight.
        sndManager.volume = .4f;
    }

    public void DañoMurcielago()
    {
        sndManager.loop = false;
        sndManager.clip = sonidos[3];
        sndManager.Play();
        sndManager.pitch = 1;
        // After one second the flight loop starts again, replacing the damage clip.
        Invoke("Vuelo", 1);
    }

    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Logs the error but still returns null.
                Debug.LogError("SoundManager.Instance es nula pero se esta intentando accederla");
            }
            return instance;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (this != instance)
        {
            // Removes the whole duplicate GameObject, not only this component.
            DestroyImmediate(this.gameObject);
        }
    }
    #endregion

}
