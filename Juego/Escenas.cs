/*
 * Registrar hands SceneManager a builder for each scene name, and loading that name runs the
 * builder, which creates the scene's objects in code. Each level builder starts with Comun, which
 * fills the static fields with the soul, its movement script, the camera, the change text, the
 * sliders and the three animals. Animal, Zona and Stamina then read those fields, so they must run
 * after Comun in the same builder. Scripts get their settings through Asignar, which writes fields
 * by name with reflection. The animals' start positions decide which one each level is played
 * with.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code and sets their fields as the scene's file would. Every level
/// shares what Comun builds: the sounds, the soul, the camera, the canvas and the three animals.
/// </summary>
public static class Escenas
{
    /// <summary>
    /// Covers public and non-public instance fields, so private ones are found too; a private field
    /// declared on a base class is still not found this way, and GetField then returns null.
    /// </summary>
    private const BindingFlags Campos = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Filled by each Comun call and overwritten by the next, so they point at the objects of the
    /// last scene whose builder called Comun; Menu leaves them as they were.
    /// </summary>
    private static GameObject alma;
    private static MovimientoAlma movimientoAlma;
    private static CamaraPersigue camara;
    private static Text txtCambio;
    private static Slider[] sliders;
    private static GameObject perro;
    private static GameObject aguila;
    private static GameObject pulpo;

    /// <summary>
    /// These names must match what gets loaded, such as Program's argument and the level passed to
    /// Salida; a scene loaded before Registrar runs has no builder here.
    /// </summary>
    public static void Registrar()
    {
        SceneManager.RegisterScene("Menu", Menu);
        SceneManager.RegisterScene("Tutorial", Tutorial);
        SceneManager.RegisterScene("Nivel1", Nivel1);
        SceneManager.RegisterScene("Nivel2", Nivel2);
        SceneManager.RegisterScene("Nivel3", Nivel3);
    }

    private static void Menu()
    {
        GameObject creditos = new GameObject("Creditos");
        creditos.AddComponent<Image>();
        creditos.AddComponent<Animator>();
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<CanvasGroup>();
        // creditos is built first so that its Image can be handed to Mainmenu; its Animator sits
        // on the same object.
        Asignar(canvas.AddComponent<Mainmenu>(), "velocidad", 0.5f, "creditos", creditos.GetComponent<Image>());
    }

    private static void Tutorial()
    {
        // The Tutorial uses its own eagle and octopus scripts, while the dog is always Perro; the
        // three stand in a row at x 4, 8 and 12, each inside its own change zone.
        Comun(typeof(AguilaTutorial), typeof(PulpoTutorial), new Vector3(4, 0), new Vector3(8, 0), new Vector3(12, 0));
        Zona(typeof(ZonaCambioTutorial), "Perro", perro);
        Zona(typeof(ZonaCambioTutorial), "Aguila", aguila);
        Zona(typeof(ZonaCambioTutorial), "Pulpo", pulpo);
        Salida("Nivel1");
    }

    /// <summary>
    /// The octopus's level: the hole below it, a well to the left, an item above it and one to its
    /// right, and an enemy further right.
    /// </summary>
    private static void Nivel1()
    {
        // Only the octopus stands in play, at x 4; the dog and eagle wait far left at -12 and -14,
        // and only the octopus gets stamina and a change zone.
        Comun(typeof(Aguila), typeof(Pulpo), new Vector3(-12, 0), new Vector3(-14, 0), new Vector3(4, 0));
        // Replaces the "Animal" tag that Animal gave it, so lookups by the "Animal" tag do not
        // find the octopus in this level.
        pulpo.tag = "FPS";
        Stamina(pulpo);
        Zona(typeof(ZonaCambio), "Pulpo", pulpo);
        GameObject hueco = Caja("Hueco", new Vector3(4, -4), false, 2, 1);
        Asignar(hueco.AddComponent<PrimerNivel>(), "colorVulnerable", new Color(0, 1, 0, 1), "colorPeligro", new Color(1, 0, 0, 1), "spriteHueco", hueco.AddComponent<SpriteRenderer>());
        GameObject indicador = new GameObject("Indicador");
        // The indicator starts inactive; the Controlador gets it and the hole through public
        // fields.
        indicador.SetActive(false);
        Controlador controlador = pulpo.AddComponent<Controlador>();
        controlador.indicador = indicador;
        controlador.hueco = hueco;
        // The "Hueco" tag goes on the well, not on the object named Hueco, which keeps "Untagged".
        Caja("Pozo", new Vector3(0, -4), true).tag = "Hueco";
        Caja("Gema", new Vector3(4, 3), true).AddComponent<Recolecta>();
        Caja("Concha", new Vector3(7, 0), false).AddComponent<Recolecta>();
        // The enemy stands 8 units right of the octopus's start at x 4, twice its vision radius of
        // 4, so the octopus starts outside that radius.
        Enemigo enemigo = Cuerpo("Enemigo", new Vector3(12, 0)).AddComponent<Enemigo>();
        enemigo.visionRadius = 4;
        enemigo.speed = 2;
    }

    /// <summary>
    /// The dog's level: the generator to the dog's right, and the golem's hands to the left, each
    /// falling onto its spike.
    /// </summary>
    private static void Nivel2()
    {
        // Here the dog stands in play at x 4, and the eagle and octopus wait at -12 and -14.
        Comun(typeof(Aguila), typeof(Pulpo), new Vector3(4, 0), new Vector3(-12, 0), new Vector3(-14, 0));
        Stamina(perro);
        Zona(typeof(ZonaCambio), "Perro", perro);
        // The rock is a prefab kept out of the scene, so only copies made from it join the scene;
        // the three points at y 4 lie at x 6, 8 and 10, around the generator at x 8.
        GameObject roca = GameObject.CreatePrefab("Roca");
        roca.AddComponent<SpriteRenderer>();
        Asignar(Caja("Generador", new Vector3(8, 0), true).AddComponent<SegundoNivel>(), "objetoMovible", roca, "numObjetosTotales", 3,
            "posA", new Vector2(6, 4), "posB", new Vector2(8, 4), "posC", new Vector2(10, 4));
        // The hands hang at x -4 and -7, left of the dog's start at x 4.
        Mano("ManoIzq", typeof(PuñosLerp), -4);
        Mano("ManoDer", typeof(PuñoDer), -7);
        Salida("Nivel3");
    }

    /// <summary>
    /// The eagle's level: the stalactites hang to the eagle's right, above its way, with their reset
    /// collider below.
    /// </summary>
    private static void Nivel3()
    {
        // Here the eagle stands in play at x 4, and the dog and octopus wait at -12 and -14.
        Comun(typeof(Aguila), typeof(Pulpo), new Vector3(-12, 0), new Vector3(4, 0), new Vector3(-14, 0));
        Stamina(aguila);
        GameObject sonidosFondo = new GameObject("SonidosFondo");
        sonidosFondo.AddComponent<AudioSource>();
        Asignar(sonidosFondo.AddComponent<SonidosFondo>(), "escalagmitaBreak", Clip("EscalagmitaBreak"));
        // The stalactite at (6, 5) is an object of the scene itself, handed to TercerNivel, unlike
        // Nivel2's rock, which is a prefab.
        GameObject estalagmita = Cuerpo("Estalagmita", new Vector3(6, 5), true);
        estalagmita.AddComponent<SpriteRenderer>();
        estalagmita.AddComponent<Escalagmita>();
        TercerNivel tercerNivel = new GameObject("Estalagmitas").AddComponent<TercerNivel>();
        Asignar(tercerNivel, "estalagmita", estalagmita, "numEstalagmitas", 4, "distancia", 1.5f, "numOleadas", 3,
            "sonidosFondo", sonidosFondo.GetComponent<SonidosFondo>());
        // Being 14 units wide and centred at x 10, the collider spans x 3 to 17, three units below
        // the eagle's start at y 0.
        Caja("ColliderEscalagmita", new Vector3(10, -3), true, 14, 1).tag = "ColliderEscalagmita";
        // Zona returns the component it adds, so this level can also give its zone tercerNivel.
        Asignar(Zona(typeof(ZonaCambio), "Aguila", aguila), "tercerNivel", tercerNivel);
    }

    /// <summary>
    /// Order matters here: the soul and its movement come before the camera, which follows the
    /// soul, and all three come before the animals, which receive them; the sliders must exist
    /// before any Stamina call.
    /// </summary>
    private static void Comun(Type tipoAguila, Type tipoPulpo, Vector3 posPerro, Vector3 posAguila, Vector3 posPulpo)
    {
        GameObject musica = new GameObject("Musica");
        musica.AddComponent<AudioSource>();
        GameObject sonidos = new GameObject("SoundManager");
        sonidos.AddComponent<AudioSource>();
        SoundManager soundManager = sonidos.AddComponent<SoundManager>();
        // The order of these names sets each clip's index in sonidos; Clip makes a clip that
        // carries only its name.
        soundManager.sonidos = new[] { "LlamadoLobo", "Vuelo", "AlmaFlotando", "DañoMurcielago", "SinUso", "TemaLobo", "TemaAlma" }.Select(Clip).ToArray();
        // themeSound receives the Musica GameObject itself, not its AudioSource.
        Asignar(soundManager, "themeSound", musica);

        alma = Cuerpo("Alma", new Vector3(0, 0));
        alma.tag = "Player";
        alma.AddComponent<Alma>();
        movimientoAlma = alma.AddComponent<MovimientoAlma>();
        Asignar(movimientoAlma, "fuerza", 5f);

        GameObject objetoCamara = new GameObject("Camara");
        // The camera starts 2.5 units above the soul, which is at the origin, and 10 units back on
        // z.
        objetoCamara.transform.position = new Vector3(0, 2.5f, -10);
        camara = objetoCamara.AddComponent<CamaraPersigue>();
        camara.sigue = alma;
        camara.mincamara = new Vector2(-20, -10);
        camara.maxcamposicion = new Vector2(30, 20);
        camara.delay = 0.3f;

        GameObject fondo = new GameObject("Fondo");
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<CanvasGroup>();
        Asignar(canvas.AddComponent<CanvasNivel>(), "velocidadFadeIn", 1f, "fondoNegro", fondo.AddComponent<Image>());
        GameObject texto = new GameObject("TxtCambio");
        texto.AddComponent<CanvasRenderer>();
        txtCambio = texto.AddComponent<Text>();
        txtCambio.text = "Q: cambiar";
        // Indexes 0, 1 and 2 hold the dog's, eagle's and octopus's sliders, the order in which
        // Stamina reads them.
        sliders = new[] { "SliderPerro", "SliderAguila", "SliderPulpo" }.Select(nombre => new GameObject(nombre).AddComponent<Slider>()).ToArray();

        // Built last because Animal hands each animal movimientoAlma, camara and alma.
        perro = Animal("Perro", typeof(Perro), posPerro);
        aguila = Animal("Aguila", tipoAguila, posAguila);
        pulpo = Animal("Pulpo", tipoPulpo, posPulpo);
    }

    /// <summary>
    /// The animal's script starts disabled, as the change zones leave it.
    /// </summary>
    private static GameObject Animal(string nombre, Type tipo, Vector3 posicion)
    {
        GameObject animal = Cuerpo(nombre, posicion);
        animal.tag = "Animal";
        animal.AddComponent<SpriteRenderer>();
        // AddComponent returns a Component, so the cast is what lets the script be disabled; a
        // type that is not a Behaviour makes the cast throw InvalidCastException.
        Behaviour script = (Behaviour)animal.AddComponent(tipo);
        script.enabled = false;
        // Every animal type needs these three fields, since Asignar throws on a name GetField
        // cannot find.
        Asignar(script, "movimientoAlma", movimientoAlma, "camara", camara, "alma", alma);
        // Perro declares fuerza and gets 5; a type without it gets fuerzaHorizontal 5 and
        // fuerzaVertical 3 instead.
        if (tipo.GetField("fuerza", Campos) != null)
            Asignar(script, "fuerza", 5f);
        else
            Asignar(script, "fuerzaHorizontal", 5f, "fuerzaVertical", 3f);
        return animal;
    }

    private static void Stamina(GameObject animal)
    {
        // sliders[0], the object named SliderPerro, goes to the field sliderLobo.
        Asignar(animal.AddComponent<StaminaAnimal>(), "sliderLobo", sliders[0], "sliderAguila", sliders[1], "sliderPulpo", sliders[2]);
    }

    private static Component Zona(Type tipo, string animalCambio, GameObject animal)
    {
        // The 3 by 3 trigger is centred where the animal stands when the zone is built, e.g. (4,
        // 0) for the octopus in Nivel1; every zone gets all three animals, so Comun must have run
        // first.
        Component zona = Caja("Zona" + animalCambio, animal.transform.position, true, 3, 3).AddComponent(tipo);
        Asignar(zona, "animalCambio", animalCambio, "perro", perro, "aguila", aguila, "pulpo", pulpo,
            "movimientoAlma", movimientoAlma, "txtCambioPersonaje", txtCambio, "camara", camara);
        return zona;
    }

    private static void Salida(string nivel)
    {
        // The exit is a 2 by 1 solid box at (4, -3), just below x 4, where the dog starts in the
        // Tutorial and in Nivel2.
        Caja("Salida", new Vector3(4, -3), false, 2, 1).AddComponent<PasoEscena>().level = nivel;
    }

    /// <summary>
    /// A golem hand between its two points above its spike, with its shadow.
    /// </summary>
    private static void Mano(string nombre, Type tipo, float x)
    {
        // The hand starts at its upper point, (x, 8), five units above its lower point and spike
        // at (x, 3); the shadow lies one unit under the spike, at (x, 2).
        GameObject mano = Cuerpo(nombre, new Vector3(x, 8));
        mano.tag = "ManoGolem";
        GameObject arriba = new GameObject(nombre + "Arriba");
        arriba.transform.position = new Vector3(x, 8);
        GameObject abajo = new GameObject(nombre + "Abajo");
        abajo.transform.position = new Vector3(x, 3);
        SpriteRenderer sombra = new GameObject("Sombra" + nombre).AddComponent<SpriteRenderer>();
        sombra.transform.position = new Vector3(x, 2);
        sombra.color = new Color(0, 0, 0, 0.6f);
        Caja("Pincho" + nombre, new Vector3(x, 3), true).tag = "Spikes";
        Asignar(mano.AddComponent(tipo), "objetivo1", arriba, "objetivo2", abajo, "velocidadCaida", 10f, "velocidadSubida", 5f, "sombra", sombra);
    }

    private static GameObject Caja(string nombre, Vector3 posicion, bool trigger, float ancho = 1, float alto = 1)
    {
        GameObject objeto = new GameObject(nombre);
        objeto.transform.position = posicion;
        BoxCollider2D caja = objeto.AddComponent<BoxCollider2D>();
        caja.isTrigger = trigger;
        caja.size = new Vector2(ancho, alto);
        return objeto;
    }

    /// <summary>
    /// A box that moves or meets triggers, with its kinematic Rigidbody2D.
    /// </summary>
    private static GameObject Cuerpo(string nombre, Vector3 posicion, bool trigger = false)
    {
        GameObject objeto = Caja(nombre, posicion, trigger);
        objeto.AddComponent<Rigidbody2D>().isKinematic = true;
        return objeto;
    }

    private static AudioClip Clip(string nombre)
    {
        // Only the name is set, which is what Program prints for a clip.
        return new AudioClip { name = nombre };
    }

    /// <summary>
    /// Sets fields by name, private [SerializeField] ones too, as the scene's file does.
    /// </summary>
    private static void Asignar(object objeto, params object[] campos)
    {
        // Arguments come in name, value pairs: an odd count makes campos[i + 1] throw
        // IndexOutOfRangeException, and a name GetField cannot find gives null, so SetValue throws
        // NullReferenceException.
        for (int i = 0; i < campos.Length; i += 2)
            objeto.GetType().GetField((string)campos[i], Campos).SetValue(objeto, campos[i + 1]);
    }
}
