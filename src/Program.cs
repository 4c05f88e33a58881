/*
 * Builds a small top-down scene and runs it from standard input, one frame for each line.
 * ConstruirEscena registers the player, the enemy and four walls in Escena.objetos through Objeto.
 * The sword and its particle are made with a plain new GameObject and never registered, so no
 * frame or search ever reaches them; they only serve as templates the scripts hold. Main holds
 * each line's keys for one 0.02 s frame, then prints Estado's summary.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.MonoBehaviour;

public static class Program
{
    public static void ConstruirEscena()
    {
        // Clearing first lets each call, such as one per test, start from an empty scene instead
        // of adding to the previous one.
        Escena.objetos.Clear();
        var particula = new GameObject();
        particula.AddComponent<particulaespada>();

        var espada = new GameObject { tag = "Espada" };
        espada.AddComponent<Rigidbody2D>();
        espada.AddComponent<Collider2D>().isTrigger = true;
        espada.AddComponent<espada>().particulaespada = particula;

        var jugador = Objeto("Player", 0, 0);
        jugador.AddComponent<Animator>();
        jugador.AddComponent<Collider2D>();
        var script = jugador.AddComponent<player>();
        script.saludMaxima = 5;
        // One heart image for each of the five points of saludMaxima; Estado counts the active
        // ones.
        script.hearts = Enumerable.Range(0, 5).Select(_ => new GameObject().AddComponent<Image>()).ToArray();
        script.espada = espada;

        var enemigo = Objeto("Untagged", 3, 0);
        enemigo.AddComponent<SpriteRenderer>();
        enemigo.AddComponent<Collider2D>();
        var malo = enemigo.AddComponent<enemigo>();
        malo.salud = 2;
        malo.velocidad = 1;
        malo.mirararriba = new Sprite("mirararriba");
        malo.mirarabajo = new Sprite("mirarabajo");
        malo.mirarizquierda = new Sprite("mirarizquierda");
        malo.mirarderecha = new Sprite("mirarderecha");

        // The top and bottom walls are 12 wide at y = ±5, so they span x from -6 to 6. The side
        // walls are 9 tall at x = ±6, so they span y from -4.5 to 4.5.
        foreach (var (x, y, ancho, alto) in new[] { (0f, 5f, 12f, 1f), (0f, -5f, 12f, 1f), (-6f, 0f, 1f, 9f), (6f, 0f, 1f, 9f) })
        {
            Objeto("pared", x, y).AddComponent<Collider2D>().size = new Vector2(ancho, alto);
        }
    }

    static GameObject Objeto(string tag, float x, float y)
    {
        var obj = new GameObject { tag = tag };
        obj.transform.position = new Vector3(x, y, 0);
        Escena.objetos.Add(obj);
        return obj;
    }

    public static void Main()
    {
        // The invariant culture makes the F2 positions print with a dot as the decimal separator.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        ConstruirEscena();
        string linea;
        while ((linea = Console.ReadLine()) != null)
        {
            // Key names match KeyCode ignoring case, so "space" works, while an unknown name makes
            // Enum.Parse throw; a blank line gives a frame with no key held.
            var teclas = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(t => Enum.Parse<KeyCode>(t, true));
            Escena.Fotograma(0.02f, teclas.ToArray());
            Console.WriteLine(Estado());
        }
    }

    static string Estado()
    {
        var jugador = FindObjectsOfType<player>()[0];
        var enemigo = FindObjectsOfType<enemigo>().FirstOrDefault();
        return $"jugador {Lugar(jugador.transform.position)} salud {jugador.saludActual} corazones {jugador.hearts.Count(h => h.gameObject.activeSelf)}"
            + $" | espadas {FindObjectsOfType<espada>().Length} | particulas {FindObjectsOfType<particulaespada>().Length} | enemigo "
            + (enemigo == null ? "eliminado" : $"{Lugar(enemigo.transform.position)} salud {enemigo.salud} {enemigo.GetComponent<SpriteRenderer>().sprite?.name}");
    }

    static string Lugar(Vector3 v) => $"({v.x:F2}, {v.y:F2})";
}
