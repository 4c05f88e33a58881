// A plain stand-in for the Unity engine, which can't run here: only what the game's scripts and start use.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum KeyCode { W, A, S, D, Space, P, E }

public record struct Vector2(float x, float y)
{
    public static Vector2 up => new(0, 1);
    public static Vector2 right => new(1, 0);
    public static Vector2 operator *(Vector2 v, float d) => new(v.x * d, v.y * d);
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
}

public record struct Quaternion(Vector3 eulerAngles);

public static class Time
{
    public static float deltaTime;
}

public static class Random
{
    static readonly System.Random generador = new();

    public static int Range(int min, int max) => generador.Next(min, max);
}

public static class Input
{
    public static bool GetKey(KeyCode tecla) => Escena.teclas.Contains(tecla);

    public static bool GetKeyDown(KeyCode tecla) => GetKey(tecla) && !Escena.teclasAnteriores.Contains(tecla);
}

public record Sprite(string name);

public class Transform
{
    public Vector3 position;
    public Quaternion rotation;

    public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);

    public void Rotate(float x, float y, float z) => rotation = new(rotation.eulerAngles + new Vector3(x, y, z));
}

public class GameObject
{
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform = new();
    internal readonly List<Component> componentes = new();

    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var componente = new T { gameObject = this };
        componentes.Add(componente);
        return componente;
    }

    /// <summary>
    /// A tag with no active object gives null here, and so does any tag at all, whereas Unity
    /// throws for a tag that is not defined.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Escena.Activos().FirstOrDefault(o => o.tag == tag);
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component Copiar(GameObject copia)
    {
        var componente = (Component)MemberwiseClone();
        componente.gameObject = copia;
        return componente;
    }
}

public class MonoBehaviour : Component
{
    internal bool iniciado;

    public static void Destroy(GameObject obj) => Escena.destruidos.Add(obj);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copia = new GameObject { tag = original.tag, transform = new() { position = position, rotation = rotation } };
        copia.componentes.AddRange(original.componentes.Select(c => c.Copiar(copia)));
        Escena.objetos.Add(copia);
        return copia;
    }

    public static T[] FindObjectsOfType<T>() => Escena.Todos<T>().ToArray();
}

public class Animator : Component
{
    public float speed = 1;
    readonly Dictionary<string, int> enteros = new();

    public void SetInteger(string name, int value) => enteros[name] = value;

    public int GetInteger(string name) => enteros.GetValueOrDefault(name);
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    /// <summary>
    /// Unity divides the force by mass and applies it over the physics step; this stub ignores mass
    /// and adds force times Time.deltaTime straight to the velocity.
    /// </summary>
    public void AddForce(Vector2 force) => velocity = new(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);
}

public class Collider2D : Component
{
    public bool isTrigger;
    public Vector2 size = new(1, 1);
}

public record Collision2D(GameObject gameObject);

public static class Escena
{
    public static readonly List<GameObject> objetos = new();
    internal static readonly List<GameObject> destruidos = new();
    internal static HashSet<KeyCode> teclas = new(), teclasAnteriores = new();
    static List<(Collider2D, Collider2D)> contactos = new();

    internal static IEnumerable<GameObject> Activos() => objetos.Where(o => o.activeSelf);

    internal static List<T> Todos<T>() => Activos().SelectMany(o => o.componentes.OfType<T>()).ToList();

    public static void Fotograma(float deltaTime, params KeyCode[] teclasPulsadas)
    {
        Time.deltaTime = deltaTime;
        teclasAnteriores = teclas;
        teclas = new(teclasPulsadas);
        var scripts = Todos<MonoBehaviour>();
        foreach (var script in scripts.Where(s => !s.iniciado))
        {
            script.iniciado = true;
            Llamar(script, "Start");
        }
        foreach (var script in scripts)
        {
            Llamar(script, "Update");
        }
        foreach (var cuerpo in Todos<Rigidbody2D>())
        {
            cuerpo.transform.Translate(cuerpo.velocity.x * deltaTime, cuerpo.velocity.y * deltaTime, 0);
        }
        var colisionadores = Todos<Collider2D>();
        // Unlike Unity, any two colliders can touch here without a Rigidbody2D, overlapping bodies
        // are never pushed apart, and only enter messages are sent, once when a pair starts to
        // overlap.
        var tocan = colisionadores.SelectMany((a, i) => colisionadores.Skip(i + 1).Select(b => (a, b))).Where(p => Tocan(p.a, p.b)).ToList();
        foreach (var (a, b) in tocan.Except(contactos))
        {
            Avisar(a, b);
            Avisar(b, a);
        }
        contactos = tocan;
        objetos.RemoveAll(destruidos.Contains);
        destruidos.Clear();
    }

    static bool Tocan(Collider2D a, Collider2D b)
    {
        var (pa, pb) = (a.transform.position, b.transform.position);
        return System.Math.Abs(pa.x - pb.x) * 2 < a.size.x + b.size.x && System.Math.Abs(pa.y - pb.y) * 2 < a.size.y + b.size.y;
    }

    static void Avisar(Collider2D colisionador, Collider2D otro)
    {
        bool trigger = colisionador.isTrigger || otro.isTrigger;
        foreach (var script in colisionador.gameObject.componentes.OfType<MonoBehaviour>())
        {
            Llamar(script, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? otro : new Collision2D(otro.gameObject));
        }
    }

    static void Llamar(MonoBehaviour script, string metodo, params object[] argumentos)
    {
        script.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, argumentos);
    }
}
