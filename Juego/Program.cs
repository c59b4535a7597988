using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Opens "Menu", or the scene named as the argument, and plays it from typed input, one command a
/// line: "Horizontal V" or "Vertical V" holds an axis, a key's name presses it in the next frame,
/// "clic METHOD" clicks a button, and a number N runs N frames and prints the screen.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Escenas.Registrar();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Menu");
        string linea;
        while ((linea = Console.ReadLine()) != null)
        {
            string[] partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (partes.Length == 0 || partes[0].StartsWith("#"))
                continue;
            if (partes.Length == 2 && (partes[0] == "Horizontal" || partes[0] == "Vertical") && float.TryParse(partes[1], out float valor))
                Input.SetAxis(partes[0], valor);
            else if (partes.Length == 2 && partes[0] == "clic")
                Clic(partes[1]);
            else if (int.TryParse(partes[0], out int frames))
            {
                for (int i = 0; i < frames; i++)
                    PlayerLoop.RunFrame();
                Console.Write(Pantalla());
            }
            else if (Enum.TryParse(partes[0], out KeyCode tecla))
                Input.PressKey(tecla);
            else
                Console.WriteLine("No se entiende: " + linea);
        }
    }

    /// <summary>
    /// A UI button's click: calls the public method on the scene's script that has it.
    /// </summary>
    private static void Clic(string metodo)
    {
        foreach (MonoBehaviour script in SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            MethodInfo boton = script.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (boton != null)
            {
                boton.Invoke(script, null);
                return;
            }
        }
        Console.WriteLine("Ningún botón llama a " + metodo);
    }

    /// <summary>
    /// The time and the scene, then a line for each active object with the state of its components.
    /// </summary>
    private static string Pantalla()
    {
        StringBuilder pantalla = new StringBuilder($"t={Time.time:0.00} {SceneManager.GetActiveScene().name}\n");
        foreach (GameObject objeto in SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.activeSelf))
            pantalla.AppendLine($"  {objeto.name} [{objeto.tag}] {objeto.transform.position}: "
                + string.Join(", ", objeto.GetComponents<Component>().Where(c => !(c is Transform)).Select(Estado)));
        return pantalla.ToString();
    }

    private static string Estado(Component componente)
    {
        string estado = componente switch
        {
            CanvasGroup grupo => $"alpha={grupo.alpha:0.00}",
            CanvasRenderer renderer => $"alpha={renderer.GetAlpha():0.00}",
            Text texto => $"\"{texto.text}\"",
            Graphic grafico => $"color={grafico.color}",
            SpriteRenderer sprite => $"flipX={sprite.flipX} color={sprite.color}",
            Slider slider => $"value={slider.value:0.00}",
            AudioSource audio => $"clip={audio.clip?.name} playing={audio.isPlaying} loop={audio.loop} pitch={audio.pitch:0.0} volume={audio.volume:0.0}",
            Animator animator => $"Creditos={animator.GetBool("Creditos")}",
            Rigidbody2D cuerpo => cuerpo.bodyType.ToString(),
            Collider2D caja => caja.isTrigger ? "trigger" : "",
            _ => string.Join(" ", componente.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + "=" + Valor(f.GetValue(componente))))
        };
        return componente.GetType().Name + (componente is Behaviour b && !b.enabled ? " off" : "") + (estado == "" ? "" : "(" + estado + ")");
    }

    private static string Valor(object valor)
    {
        return valor switch
        {
            null => "null",
            UnityEngine.Object objeto => objeto.name,
            float numero => numero.ToString("0.00"),
            Array lista => "[" + lista.Length + "]",
            _ => valor.ToString()
        };
    }
}
