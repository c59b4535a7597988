/*
 * Checks MoverObjeto's step through Ficha, which calls TiempoMov with BoxCollider2D and records
 * the component that EnMovimiento receives. A free step moves the piece one cell. A step into the
 * wall keeps its place and records the wall's collider.
 */
using UnityEngine;
using Xunit;
using static Partida;

/// <summary>
/// MoverObjeto is abstract and the game has no subclass of it, so the test has its own, as a caller
/// would.
/// </summary>
public class MoverObjetoTests
{
    private class Ficha : MoverObjeto
    {
        public Component golpeado;

        public void Paso(int x, int y)
        {
            TiempoMov<BoxCollider2D>(x, y);
        }

        protected override void EnMovimiento<T>(T componente)
        {
            golpeado = componente;
        }
    }

    [Fact]
    public void UnPasoLibreAvanzaUnaCeldaYUnoBloqueadoPasaElObstaculo()
    {
        Abrir("Menu");
        GameObject muro = new GameObject("Muro") { layer = 8 };
        muro.transform.position = new Vector3(1, 1);
        muro.AddComponent<BoxCollider2D>();
        GameObject objeto = new GameObject("Ficha");
        objeto.AddComponent<BoxCollider2D>();
        objeto.AddComponent<Rigidbody2D>().isKinematic = true;
        Ficha ficha = objeto.AddComponent<Ficha>();
        // 1 << 8 is 256, the bit of the wall's layer 8, so the line test sees the wall and not the
        // piece, which is on layer 0.
        ficha.Bloqueo = 1 << 8;
        Frames(1);

        ficha.Paso(1, 0);
        Frames(10);
        // Ten frames let the step finish at (1, 0) with nothing hit.
        Assert.Equal(new Vector3(1, 0), objeto.transform.position);
        Assert.Null(ficha.golpeado);

        ficha.Paso(0, 1);
        Frames(10);
        Assert.Equal(new Vector3(1, 0), objeto.transform.position);
        Assert.Same(muro.GetComponent<BoxCollider2D>(), ficha.golpeado);
    }
}
