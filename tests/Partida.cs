using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays Juego's scenes as a player would: open a scene, hold axes, press keys, run frames.
/// </summary>
public static class Partida
{
    static Partida()
    {
        Escenas.Registrar();
    }

    public static void Abrir(string escena)
    {
        StaminaAnimal.staminaPerro = StaminaAnimal.staminaAguila = StaminaAnimal.staminaPulpo = 120;
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        SceneManager.LoadScene(escena);
    }

    public static void Frames(int frames)
    {
        for (int i = 0; i < frames; i++)
            PlayerLoop.RunFrame();
    }

    public static void Pulsar(KeyCode tecla)
    {
        Input.PressKey(tecla);
        Frames(1);
    }

    public static GameObject Objeto(string nombre)
    {
        return GameObject.Find(nombre);
    }

    public static T De<T>(string nombre)
    {
        return Objeto(nombre).GetComponent<T>();
    }

    public static void Poner(string nombre, float x, float y)
    {
        Objeto(nombre).transform.position = new Vector3(x, y);
    }

    /// <summary>
    /// The soul enters the animal's change zone and presses Q.
    /// </summary>
    public static void Cambiar(string animal)
    {
        Objeto("Alma").transform.position = Objeto("Zona" + animal).transform.position;
        Frames(1);
        Pulsar(KeyCode.Q);
    }

    /// <summary>
    /// Vector3 == is approximate, as Unity's; Assert.Equal would compare exactly.
    /// </summary>
    public static void Cerca(Vector3 esperado, Vector3 real)
    {
        Assert.True(esperado == real, esperado + " != " + real);
    }

    public static string Sonido(string nombre)
    {
        return De<AudioSource>(nombre).clip?.name;
    }

    public static int Contar(string nombre)
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().Count(o => o.activeSelf && o.name == nombre);
    }
}
