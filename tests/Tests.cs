/*
 * Runs the scene through Escena.Fotograma and checks walking, sword attacks, health and hearts,
 * the enemy's wandering and hits. The constructor rebuilds the static scene for each test, because
 * xUnit makes a new instance per test, then plays one idle frame before picking up the player and
 * enemy. Jugar holds keys for a number of 0.02 s frames. Pulsar follows each press with an empty
 * frame so that every press counts as a fresh key-down.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.KeyCode;
using static UnityEngine.MonoBehaviour;

public class Tests
{
    readonly player jugador;
    readonly enemigo malo;

    public Tests()
    {
        Program.ConstruirEscena();
        // Fotograma calls Start only on a script's first frame, so this idle frame lets every
        // script start before any test step.
        Jugar(1);
        jugador = FindObjectsOfType<player>()[0];
        malo = FindObjectsOfType<enemigo>()[0];
    }

    static void Jugar(int fotogramas, params KeyCode[] teclas)
    {
        for (int i = 0; i < fotogramas; i++)
        {
            Escena.Fotograma(0.02f, teclas);
        }
    }

    static void Pulsar(KeyCode tecla, int veces = 1)
    {
        for (int i = 0; i < veces; i++)
        {
            // GetKeyDown needs the key absent from the previous frame, so without the empty frame
            // that follows, repeated presses would count as one.
            Jugar(1, tecla);
            Jugar(1);
        }
    }

    [Fact]
    public void Caminar()
    {
        Jugar(10, D);
        // Ten frames of 0.02 s make 0.2 s, so reaching x = 0.2 means walking covers one unit per
        // second; the check allows four decimal places.
        Assert.Equal(0.2f, jugador.transform.position.x, 4);
        Assert.Equal(2, jugador.GetComponent<Animator>().GetInteger("dir"));
        Jugar(1);
        Assert.Equal(0, jugador.GetComponent<Animator>().speed);
    }

    [Fact]
    public void AtaqueSinSaludCompleta()
    {
        Pulsar(P);
        Jugar(1, W);
        Pulsar(Space);
        var espada = Assert.Single(FindObjectsOfType<espada>());
        Assert.False(espada.especial);
        Assert.True(espada.GetComponent<Rigidbody2D>().velocity.y > 0);
        var y = jugador.transform.position.y;
        Jugar(1, W, Space);
        Assert.Equal(y, jugador.transform.position.y);
        Assert.Single(FindObjectsOfType<espada>());
        // A single longer 0.07 s frame, after which the test expects the sword to be gone.
        Escena.Fotograma(0.07f);
        Assert.Empty(FindObjectsOfType<espada>());
        Jugar(1, W);
        Assert.True(jugador.transform.position.y > y);
        Pulsar(Space);
        Assert.Single(FindObjectsOfType<espada>());
    }

    [Fact]
    public void AtaqueEspecialConSaludCompleta()
    {
        Pulsar(Space);
        var espada = Assert.Single(FindObjectsOfType<espada>());
        Assert.True(espada.especial);
        Jugar(1, D);
        Assert.True(jugador.transform.position.x > 0);
        // The test expects the particle to appear where the sword last was, outlive a later 0.15 s
        // frame and vanish after a further 0.06 s.
        Escena.Fotograma(0.25f);
        var lugar = espada.transform.position;
        Jugar(1);
        Assert.Empty(FindObjectsOfType<espada>());
        Assert.Equal(lugar, Assert.Single(FindObjectsOfType<particulaespada>()).transform.position);
        Escena.Fotograma(0.15f);
        Assert.Single(FindObjectsOfType<particulaespada>());
        Escena.Fotograma(0.06f);
        Assert.Empty(FindObjectsOfType<particulaespada>());
    }

    [Fact]
    public void SaludYCorazones()
    {
        (int, int) Salud() => (jugador.saludActual, jugador.hearts.Count(h => h.gameObject.activeSelf));
        Pulsar(P);
        // P takes one point of health and E gives one back; the pair compares health with the
        // count of active hearts.
        Assert.Equal((4, 4), Salud());
        Pulsar(P, 5);
        // Six presses of P in all, from 5, still give 0, so health stops at zero; six presses of E
        // then stop at the maximum of 5.
        Assert.Equal((0, 0), Salud());
        Pulsar(E, 6);
        Assert.Equal((5, 5), Salud());
    }

    [Fact]
    public void EnemigoDeambula()
    {
        for (int i = 0; i < 300; i++)
        {
            var antes = malo.transform.position;
            Jugar(1);
            var (dx, dy) = (malo.transform.position.x - antes.x, malo.transform.position.y - antes.y);
            // Vertical movement decides the expected face first, and a frame with no movement must
            // show mirarderecha.
            var cara = dy > 0 ? "mirararriba" : dy < 0 ? "mirarabajo" : dx < 0 ? "mirarizquierda" : "mirarderecha";
            Assert.Equal(cara, malo.GetComponent<SpriteRenderer>().sprite.name);
        }
    }

    [Fact]
    public void EspadaGolpeaAlEnemigo()
    {
        Jugar(1, D);
        Pulsar(Space);
        Jugar(3);
        Assert.Equal(1, malo.salud);
        Jugar(1);
        Assert.Empty(FindObjectsOfType<espada>());
        Pulsar(Space);
        Jugar(10);
        Assert.Equal(0, malo.salud);
        Assert.Empty(FindObjectsOfType<enemigo>());
    }

    [Fact]
    public void EnemigoTocaAlJugador()
    {
        malo.transform.position = jugador.transform.position;
        // The overlap stays for both frames, but a contact is reported only when the pair starts
        // to touch, so the player loses a single point.
        Jugar(2);
        Assert.Equal(4, jugador.saludActual);
    }
}
