/*
 * Drives each scene through the Partida helpers and then checks what the scripts left in
 * positions, flags, sounds, stamina, counts and the active scene. The helpers load a scene at once
 * between frames, hold axes, press a key for a single frame and step the player loop. The loop
 * runs Start only inside a frame, and physics sends trigger and collision messages only during a
 * frame's step. So after opening a scene or moving an object, a test runs at least one frame
 * before it asserts. Stamina is static and Abrir sets it back to 120 for every test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Partida;

/// <summary>
/// One test a job of the game, through the scenes that Juego builds, then the rules they rest on.
/// </summary>
public class JuegoTests
{
    [Fact]
    public void ElMenuApareceMuestraLosCreditosYEmpiezaElTutorial()
    {
        Abrir("Menu");
        // Halfway through the fade-in the canvas alpha is 0.5, compared to two decimals. After 150
        // frames in all it is fully shown.
        Frames(50);
        Assert.Equal(0.5f, De<CanvasGroup>("Canvas").alpha, 2);
        Frames(100);
        Assert.Equal(1f, De<CanvasGroup>("Canvas").alpha);

        De<Mainmenu>("Canvas").Creditos();
        Assert.True(De<Animator>("Creditos").GetBool("Creditos"));
        // Pulsar presses Escape and runs one frame, so the credits script handles the key within
        // that frame.
        Pulsar(KeyCode.Escape);
        Assert.False(De<Animator>("Creditos").GetBool("Creditos"));

        De<Mainmenu>("Canvas").Jugar();
        // Jugar asks for the tutorial between frames, and LoadScene then builds it at once, so the
        // active name has already changed.
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ElNivelSeOscureceHasta02YLuegoAparece()
    {
        Abrir("Nivel2");
        Frames(40);
        // After 40 frames the canvas has darkened to about 0.2 and the background still exists.
        // Two frames later it is gone.
        Assert.InRange(De<CanvasGroup>("Canvas").alpha, 0.19f, 0.21f);
        Assert.NotNull(Objeto("Fondo"));
        Frames(2);
        Assert.Null(Objeto("Fondo"));
        Frames(100);
        Assert.Equal(1f, De<CanvasGroup>("Canvas").alpha);
    }

    [Fact]
    public void ElAlmaSeMueveYFlotaAlSegundo()
    {
        Abrir("Tutorial");
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", -0.5f);
        Frames(10);
        // With both axes held for 10 frames the soul ends one unit right and half a unit down. The
        // floating sound has not started yet and is playing within the next 41 frames, along with
        // the soul's theme.
        Cerca(new Vector3(1, -0.5f), Objeto("Alma").transform.position);
        Assert.Null(Sonido("SoundManager"));
        Frames(41);
        Assert.Equal("AlmaFlotando", Sonido("SoundManager"));
        Assert.Equal("TemaAlma", Sonido("Musica"));
    }

    [Fact]
    public void UnSegundoAlmaSeDestruye()
    {
        Abrir("Tutorial");
        Alma primera = Alma.Instance;
        GameObject segunda = new GameObject("Alma2");
        // Adding the Alma script to a second object destroys that object, and the first stays the
        // instance.
        segunda.AddComponent<Alma>();
        // Uses == rather than Assert.Null because the variable still holds the destroyed object,
        // which compares equal to null only through the engine's operator.
        Assert.True(segunda == null);
        Assert.Same(primera, Alma.Instance);
    }

    [Fact]
    public void LaCamaraSigueAlAlmaDentroDeSuCaja()
    {
        Abrir("Tutorial");
        Poner("Alma", 5, 1);
        Frames(10);
        float x = Objeto("Camara").transform.position.x;
        // After 10 frames the camera has moved toward the soul at x 5 but has not reached it, so
        // it follows gradually.
        Assert.InRange(x, 0.5f, 4.5f);
        Frames(190);
        // After 200 frames it has settled at the soul's x and z −10, with y 3.5 although the soul
        // is at y 1.
        Cerca(new Vector3(5, 3.5f, -10), Objeto("Camara").transform.position);
        Poner("Alma", 100, 1);
        Frames(100);
        // With the soul at x 100 the camera stops at exactly 30, the edge of its box.
        Assert.Equal(30, Objeto("Camara").transform.position.x);
    }

    [Theory]
    [InlineData("Perro", typeof(Perro), "LlamadoLobo")]
    [InlineData("Aguila", typeof(AguilaTutorial), "Vuelo")]
    [InlineData("Pulpo", typeof(PulpoTutorial), null)]
    public void LaZonaDelTutorialMeteAlAlmaEnSuAnimal(string animal, Type script, string sonido)
    {
        Abrir("Tutorial");
        // The soul is placed on the zone directly rather than through Cambiar, so 25 frames can
        // pass and the change text fades in past half alpha before Q.
        Objeto("Alma").transform.position = Objeto("Zona" + animal).transform.position;
        Frames(25);
        Assert.True(De<CanvasRenderer>("TxtCambio").GetAlpha() > 0.5f);
        Pulsar(KeyCode.Q);
        // After Q the animal's script runs and the soul's own movement stops. The soul sits on the
        // animal and the camera follows it. For the octopus no clip is expected.
        Assert.True(((Behaviour)Objeto(animal).GetComponent(script)).enabled);
        Assert.False(De<MovimientoAlma>("Alma").enabled);
        Assert.Equal(Objeto(animal).transform.position, Objeto("Alma").transform.position);
        Assert.Same(Objeto(animal), De<CamaraPersigue>("Camara").sigue);
        Assert.Equal(sonido, Sonido("SoundManager"));
    }

    [Fact]
    public void LaZonaNoCambiaSinStaminaLlenaNiDentroDeUnAnimalYSeOcultaAlSalir()
    {
        Abrir("Tutorial");
        // One below the full 120, which the dog's zone refuses.
        StaminaAnimal.staminaPerro = 119;
        Cambiar("Perro");
        Assert.False(Alma.Instance.esAnimal);

        // Once the soul is inside the eagle, the octopus zone changes nothing.
        Cambiar("Aguila");
        Cambiar("Pulpo");
        Assert.True(Alma.Instance.esAguila);
        Assert.False(De<PulpoTutorial>("Pulpo").enabled);

        // Away from every zone the change text fades to zero within 30 frames.
        Poner("Alma", 0, 5);
        Frames(30);
        Assert.Equal(0, De<CanvasRenderer>("TxtCambio").GetAlpha());
    }

    [Fact]
    public void LasZonasDeLosNivelesCambianYElAguilaEmpiezaLasEstalagmitas()
    {
        Abrir("Nivel1");
        Cambiar("Pulpo");
        Assert.True(De<Pulpo>("Pulpo").enabled);
        Assert.True(Alma.Instance.esPulpo);

        // A second scene in the same test. Abrir loads it between frames, which clears the first
        // scene's objects and resets stamina.
        Abrir("Nivel3");
        Cambiar("Aguila");
        Assert.True(De<Aguila>("Aguila").enabled);
        Assert.Equal("Vuelo", Sonido("SoundManager"));
        // Entering the eagle here spawns four stalactite clones.
        Assert.Equal(4, Contar("Estalagmita(Clone)"));
    }

    [Theory]
    [InlineData("Tutorial")]
    [InlineData("Nivel2")]
    public void ElPerroSeMueveYDevuelveElAlmaConE(string escena)
    {
        Abrir(escena);
        Cambiar("Perro");
        Input.SetAxis("Horizontal", -1);
        Frames(10);
        // Ten frames of left movement take the dog to x 3. After E the soul appears at that spot
        // and the dog is back at (4, 0).
        Cerca(new Vector3(3, 0), Objeto("Perro").transform.position);
        Input.SetAxis("Horizontal", 0);
        Pulsar(KeyCode.E);
        Cerca(new Vector3(3, 0), Objeto("Alma").transform.position);
        Cerca(new Vector3(4, 0), Objeto("Perro").transform.position);
        Assert.False(De<Perro>("Perro").enabled);
        Assert.True(De<MovimientoAlma>("Alma").enabled);
        Assert.False(Alma.Instance.esAnimal || Alma.Instance.esPerro);
        Assert.Same(Objeto("Alma"), De<CamaraPersigue>("Camara").sigue);
        Assert.Equal("AlmaFlotando", Sonido("SoundManager"));
    }

    [Theory]
    [InlineData("Tutorial", typeof(AguilaTutorial))]
    [InlineData("Nivel3", typeof(Aguila))]
    public void ElAguilaBajaMasRapidoMiraASuLadoYDevuelveElAlma(string escena, Type script)
    {
        Abrir(escena);
        Cambiar("Aguila");
        Vector3 inicio = Objeto("Aguila").transform.position;
        Input.SetAxis("Horizontal", -1);
        Input.SetAxis("Vertical", 1);
        Frames(10);
        // Going up for 10 frames gains 0.6 while moving left by 1. Going down for 10 more loses
        // 0.8 while moving right by 1. That leaves (0, −0.2) from the start, so the eagle descends
        // faster than it climbs, and flipX follows the horizontal direction.
        Cerca(inicio + new Vector3(-1, 0.6f), Objeto("Aguila").transform.position);
        Assert.True(De<SpriteRenderer>("Aguila").flipX);
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", -1);
        Frames(10);
        Cerca(inicio + new Vector3(0, -0.2f), Objeto("Aguila").transform.position);
        Assert.False(De<SpriteRenderer>("Aguila").flipX);
        Input.SetAxis("Vertical", 0);
        Pulsar(KeyCode.E);
        // E puts the eagle back at its start position.
        Cerca(inicio, Objeto("Aguila").transform.position);
        Assert.False(((Behaviour)Objeto("Aguila").GetComponent(script)).enabled);
        Assert.False(Alma.Instance.esAguila);
    }

    [Theory]
    [InlineData("Tutorial", typeof(PulpoTutorial))]
    [InlineData("Nivel1", typeof(Pulpo))]
    public void ElPulpoSeMueveYDevuelveElAlma(string escena, Type script)
    {
        Abrir(escena);
        Cambiar("Pulpo");
        Vector3 inicio = Objeto("Pulpo").transform.position;
        Input.SetAxis("Vertical", -1);
        Frames(10);
        // The octopus moves one unit down in 10 frames. After E the soul stays at that point and
        // the octopus returns to its start.
        Cerca(inicio + new Vector3(0, -1), Objeto("Pulpo").transform.position);
        Input.SetAxis("Vertical", 0);
        Pulsar(KeyCode.E);
        Cerca(inicio + new Vector3(0, -1), Objeto("Alma").transform.position);
        Cerca(inicio, Objeto("Pulpo").transform.position);
        Assert.False(((Behaviour)Objeto("Pulpo").GetComponent(script)).enabled);
        Assert.False(Alma.Instance.esPulpo);
    }

    [Fact]
    public void ElPozoQuitaUnoAlContadorDelPulpo()
    {
        Abrir("Nivel1");
        // One frame first, so that every Start has run before the octopus is moved onto the well.
        Frames(1);
        Poner("Pulpo", 0, -4);
        Frames(1);
        // The well takes one from the counter even when it is zero, leaving −1.
        Assert.Equal(-1, De<Controlador>("Pulpo").cantidadRecogida);
    }

    [Fact]
    public void LaStaminaDelAnimalEnUsoBajaLasOtrasSeLlenanYACeroSaleElAlma()
    {
        Abrir("Nivel2");
        StaminaAnimal.staminaAguila = 100;
        Cambiar("Perro");
        Frames(50);
        // Over 50 frames the dog's stamina drops by one while the eagle's rises by one from 100.
        // The octopus, already full, stays at 120, so refilling stops at the top, and each slider
        // shows its animal's stamina.
        Assert.Equal(119, StaminaAnimal.staminaPerro, 1);
        Assert.Equal(101, StaminaAnimal.staminaAguila, 1);
        Assert.Equal(StaminaAnimal.staminaPerro, De<Slider>("SliderPerro").value);
        Assert.Equal(StaminaAnimal.staminaAguila, De<Slider>("SliderAguila").value);
        Assert.Equal(StaminaAnimal.staminaPulpo, De<Slider>("SliderPulpo").value);
        Assert.InRange(StaminaAnimal.staminaPulpo, 120, 120.1f);

        // A tiny remainder runs out in one frame and forces the soul out of the dog.
        StaminaAnimal.staminaPerro = 0.01f;
        Frames(1);
        Assert.False(Alma.Instance.esPerro);
        Assert.False(De<Perro>("Perro").enabled);
    }

    [Fact]
    public void ElHuecoCambiaCada5Segundos()
    {
        Abrir("Nivel1");
        Frames(1);
        // The hole starts vulnerable and green. After 250 frames it turns red and not vulnerable,
        // and after 250 more it is vulnerable again.
        Assert.True(De<PrimerNivel>("Hueco").vulnerable);
        Assert.Equal(new Color(0, 1, 0, 1), De<SpriteRenderer>("Hueco").color);
        Frames(250);
        Assert.False(De<PrimerNivel>("Hueco").vulnerable);
        Assert.Equal(new Color(1, 0, 0, 1), De<SpriteRenderer>("Hueco").color);
        Frames(250);
        Assert.True(De<PrimerNivel>("Hueco").vulnerable);
    }

    [Fact]
    public void LosObjetosSeRecogenYElHuecoVulnerableCuestaUnoYUnaVida()
    {
        Abrir("Nivel1");
        Frames(1);
        Controlador controlador = De<Controlador>("Pulpo");
        GameObject gema = Objeto("Gema");
        GameObject concha = Objeto("Concha");
        // First visit with nothing collected: the hole leaves all three lives.
        Poner("Pulpo", 4, -3.2f);
        Frames(1);
        Assert.Equal(3, controlador.vidaPie);

        // The gem is destroyed and the shell only deactivated, yet both count toward the two
        // collected, and the indicator shows.
        Poner("Pulpo", 4, 3);
        Frames(1);
        Poner("Pulpo", 7, 0);
        Frames(1);
        Assert.True(gema == null);
        Assert.False(concha == null || concha.activeSelf);
        Assert.Equal(2, controlador.cantidadRecogida);
        Assert.True(controlador.indicador.activeSelf);

        // The octopus left the hole in between, so physics sends a fresh enter message. This time
        // the hole costs one item and one life and hides the indicator.
        Poner("Pulpo", 4, -3.2f);
        Frames(1);
        Assert.Equal(1, controlador.cantidadRecogida);
        Assert.Equal(2, controlador.vidaPie);
        Assert.False(controlador.indicador.activeSelf);
    }

    [Fact]
    public void ElHuecoPeligrosoCuestaStaminaEnVezDeUnObjeto()
    {
        Abrir("Nivel1");
        // After 251 frames the hole is in its dangerous phase. Holding one item, the octopus loses
        // 20 stamina instead of the item.
        Frames(251);
        De<Controlador>("Pulpo").cantidadRecogida = 1;
        Poner("Pulpo", 4, -3.2f);
        Frames(1);
        Assert.Equal(1, De<Controlador>("Pulpo").cantidadRecogida);
        Assert.Equal(100, StaminaAnimal.staminaPulpo, 1);
    }

    [Fact]
    public void ElEnemigoPersigueAlPulpoCercaYVuelveACasa()
    {
        Abrir("Nivel1");
        Frames(10);
        // The enemy waits at (12, 0). With the octopus at x 9 it moves 0.4 toward it in 10 frames,
        // and with the octopus back at x 4 it returns home.
        Cerca(new Vector3(12, 0), Objeto("Enemigo").transform.position);
        Poner("Pulpo", 9, 0);
        Frames(10);
        Cerca(new Vector3(11.6f, 0), Objeto("Enemigo").transform.position);
        Poner("Pulpo", 4, 0);
        Frames(100);
        Cerca(new Vector3(12, 0), Objeto("Enemigo").transform.position);
    }

    [Fact]
    public void ElGeneradorCreaHastaTresObjetosYSeApagaAlEntrarAlgo()
    {
        Abrir("Nivel2");
        Frames(1);
        // One rock after the first frame, and never more than three even after 6000.
        Assert.Equal(1, Contar("Roca(Clone)"));
        Frames(6000);
        Assert.Equal(3, Contar("Roca(Clone)"));

        // The damage message is read from the console, so Console.Out goes to a StringWriter for
        // one frame and is restored before the asserts. A failing assert then does not leave the
        // console redirected.
        StringWriter registro = new StringWriter();
        TextWriter consola = Console.Out;
        Console.SetOut(registro);
        Poner("ManoDer", 8, 0);
        Frames(1);
        Console.SetOut(consola);
        Assert.Contains("DañoMano", registro.ToString());
        Assert.Null(Objeto("Generador"));
    }

    [Fact]
    public void ElPerroApagaElGenerador()
    {
        Abrir("Nivel2");
        Cambiar("Perro");
        Input.SetAxis("Horizontal", 1);
        // Forty frames walking right take the dog into the generator, which is then gone.
        Frames(40);
        Assert.Null(Objeto("Generador"));
    }

    [Fact]
    public void LosPuñosCaenYSubenYLosPinchosLosGastan()
    {
        Abrir("Nivel2");
        GameObject manoIzq = Objeto("ManoIzq");
        Frames(50);
        // After 50 frames the left fist is up at y 3 with a clear shadow, and no spike exists yet.
        // After 170 frames it is near y 8 with the shadow near 0.6 alpha. After 570 frames the
        // fist is inactive and its spike exists.
        Assert.InRange(manoIzq.transform.position.y, 3, 3.01f);
        Assert.InRange(De<SpriteRenderer>("SombraManoIzq").color.a, 0, 0.01f);
        Assert.Null(Objeto("PinchoManoDer"));
        Assert.NotNull(Objeto("ManoDer"));
        Frames(120);
        Assert.InRange(manoIzq.transform.position.y, 7.9f, 8);
        Assert.InRange(De<SpriteRenderer>("SombraManoIzq").color.a, 0.55f, 0.6f);
        Frames(400);
        Assert.False(manoIzq.activeSelf);
        Assert.NotNull(Objeto("PinchoManoIzq"));
    }

    [Fact]
    public void LasEstalagmitasCaenVuelvenArribaYDañanAlAguila()
    {
        Abrir("Nivel3");
        Frames(50);
        Cambiar("Aguila");
        Assert.Equal("EscalagmitaBreak", Sonido("SonidosFondo"));
        Assert.True(De<AudioSource>("SonidosFondo").isPlaying);
        GameObject estalagmita = Objeto("Estalagmita(Clone)");
        Poner("Aguila", 7.5f, 0);
        // isKinematic false makes the body Dynamic with zero velocity, so gravity pulls it down
        // onto the eagle.
        estalagmita.GetComponent<Rigidbody2D>().isKinematic = false;
        Frames(60);
        // The hit costs the eagle about 21 of its 120 stamina. The stalactite is back at (7.5, 5)
        // as a Static body, and 50 frames later the damage sound has given way to Vuelo.
        Assert.InRange(StaminaAnimal.staminaAguila, 98.5f, 99);
        Assert.Equal("DañoMurcielago", Sonido("SoundManager"));
        Cerca(new Vector3(7.5f, 5), estalagmita.transform.position);
        Assert.Equal(RigidbodyType2D.Static, estalagmita.GetComponent<Rigidbody2D>().bodyType);
        Frames(50);
        Assert.Equal("Vuelo", Sonido("SoundManager"));
    }

    [Fact]
    public void LasOleadasDejanCaerUnaODosEstalagmitasCada3Segundos()
    {
        Abrir("Nivel3");
        Cambiar("Aguila");
        // A wave starts on the change with one or two falling. None are falling after 100 frames,
        // and a new wave is falling by frame 150.
        Assert.InRange(Cayendo(), 1, 2);
        Frames(100);
        Assert.Equal(0, Cayendo());
        Frames(50);
        Assert.InRange(Cayendo(), 1, 2);

        // A second change copies the scene's stalactite again, not the last clone, which is falling.
        SceneManager.GetActiveScene().GetRootGameObjects().Last(o => o.name.StartsWith("Estalagmita(")).GetComponent<Rigidbody2D>().isKinematic = false;
        // E gives the soul back, and setting stamina to 120 makes it full again, which the zone
        // needs before it lets the soul into the eagle a second time.
        Pulsar(KeyCode.E);
        StaminaAnimal.staminaAguila = 120;
        Cambiar("Aguila");
        Assert.InRange(Cayendo(13), 1, 2);
    }

    /// <summary>
    /// Falling means Dynamic here, since a stalactite at rest is Static or Kinematic. Only scene
    /// objects whose name begins with Estalagmita( and that lie right of desdeX count.
    /// </summary>
    private static int Cayendo(float desdeX = 0)
    {
        int cayendo = 0;
        foreach (GameObject objeto in SceneManager.GetActiveScene().GetRootGameObjects())
            if (objeto.name.StartsWith("Estalagmita(") && objeto.transform.position.x > desdeX && objeto.GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Dynamic)
                cayendo++;
        return cayendo;
    }

    [Fact]
    public void LaEstalagmitaSoloDañaConElAlmaEnUnAnimal()
    {
        Abrir("Nivel3");
        Cambiar("Aguila");
        // With the soul already back out through E, a falling stalactite leaves the eagle's
        // stamina near 120.
        Pulsar(KeyCode.E);
        Poner("Aguila", 7.5f, 0);
        Objeto("Estalagmita(Clone)").GetComponent<Rigidbody2D>().isKinematic = false;
        Frames(60);
        Assert.InRange(StaminaAnimal.staminaAguila, 119, 121);
    }

    [Fact]
    public void SoloUnAnimalPasaDeEscena()
    {
        Abrir("Tutorial");
        Frames(1);
        Poner("Alma", 4, -3);
        // The soul alone on the exit at (4, −3) keeps the tutorial open.
        Frames(1);
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);

        Abrir("Tutorial");
        Cambiar("Perro");
        Input.SetAxis("Vertical", -1);
        // The dog walking down for 25 frames loads Nivel1. Asked for inside a frame, the load
        // takes effect when that frame ends.
        Frames(25);
        Assert.Equal("Nivel1", SceneManager.GetActiveScene().name);
    }
}
