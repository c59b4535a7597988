using UnityEngine;

/// <summary>
/// Plays the level's background effects on its own AudioSource.
/// </summary>
public class SonidosFondo : MonoBehaviour
{
    private AudioSource sndFondo;
    [SerializeField]
    private AudioClip escalagmitaBreak;

    private void Start()
    {
        sndFondo = GetComponent<AudioSource>();
    }

    public void EscalagmitaBreak()
    {
        sndFondo.clip = escalagmitaBreak;
        sndFondo.Play();
    }
}
