/*
 * Moves the player with WASD, drives the Animator's "dir" and speed, and throws a sword on Space.
 * Health is shown by enabling the first saludActual entries of hearts every frame. The P and E
 * keys lower and raise health by one. ataque blocks further attacks, and for a normal sword also
 * movement, until the spawned espada restores those flags when it expires.
 */
using UnityEngine;
using UnityEngine.UI;

public class player : MonoBehaviour
{
    private Animator animacion;
    public float velocidad = 1f;
    public Image[] hearts;
    public int saludMaxima;
    public int saludActual;

    public GameObject espada;
    public float poder;
    public bool sePuedeMover;
    public bool PuedeAtacar;


    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        animacion = GetComponent<Animator>();
        saludActual = saludMaxima;
        sePuedeMover = true;
        PuedeAtacar = true;
    }

    // Update is called once per frame
    void Update()
    {
        movimiento();

        if (Input.GetKeyDown(KeyCode.Space))
        {
            ataque();
        }

        if (Input.GetKeyDown(KeyCode.P) && saludActual != 0)
        {
            saludActual -= 1;

        }
        // E raises health only while it is below 5, a fixed cap separate from saludMaxima; P above
        // lowers it only while it is above zero.
        if (Input.GetKeyDown(KeyCode.E) && saludActual < 5)
        {
            saludActual += 1;

        }

        actualizaSalud();
        
    }

    /// <summary>
    /// Hides every heart, then re-shows indices 0 to saludActual-1; with 5 hearts and saludActual
    /// 3, hearts 0, 1 and 2 stay visible.
    /// </summary>
    void actualizaSalud()
    {

        for (int i = 0; i <= hearts.Length - 1; i++)
        {
            hearts[i].gameObject.SetActive(false);
        }

        for (int i = 0; i <= saludActual-1; i++)
        {
            hearts[i].gameObject.SetActive(true);
        }
    }

    void movimiento()
    {

        if (!sePuedeMover)
        {
            return;
        }

        // Only one key counts per frame, checked in the order W, S, D, A, so there is no diagonal
        // movement; dir values 0 to 3 mean up, down, right and left.
        if(Input.GetKey(KeyCode.W))
        {
            transform.Translate(0, velocidad * Time.deltaTime, 0);
            animacion.speed = 1;
            animacion.SetInteger("dir", 0);

            
        }
        else if(Input.GetKey(KeyCode.S))
        {
            transform.Translate(0, -velocidad * Time.deltaTime, 0);
            animacion.speed = 1;
            animacion.SetInteger("dir", 1);
        }
        else if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(velocidad * Time.deltaTime, 0, 0);
            animacion.speed = 1;
            animacion.SetInteger("dir", 2);
        }
        else if (Input.GetKey(KeyCode.A))
        {
            transform.Translate(-velocidad * Time.deltaTime, 0, 0);
            animacion.speed = 1;
            animacion.SetInteger("dir", 3);
        }
        else
        {
            // Zero speed holds the current animation frame while idle, and "dir" keeps its last
            // value, which ataque reads.
            animacion.speed = 0;
        }
    }

    void ataque()
    {
        if(PuedeAtacar == false)
        {
            return;
        }

        sePuedeMover = false;
        PuedeAtacar = false;

        GameObject nuevaEspada = Instantiate(espada, transform.position, transform.rotation);
        // At full health the sword is marked especial and movement is unblocked at once, because
        // that kind only restores PuedeAtacar; both branches use a force of 1000.
        if (saludActual == saludMaxima)
        {
            nuevaEspada.GetComponent<espada>().especial = true;
            sePuedeMover = true;
            poder = 1000;

        }
        else
        {
            poder = 1000;
        }

        // The last walking direction picks the sword's rotation and push; for example, dir 2
        // rotates it -90 degrees and pushes it right with force 1000.
        int direcionataque = animacion.GetInteger("dir");
        animacion.SetInteger("dirataque", direcionataque);

        if (direcionataque == 0)
        {
            nuevaEspada.transform.Rotate(0, 0, 0);
            nuevaEspada.GetComponent<Rigidbody2D>().AddForce(Vector2.up * poder);
        }
        else if (direcionataque == 1)
        {
            nuevaEspada.transform.Rotate(0, 0, 180);
            nuevaEspada.GetComponent<Rigidbody2D>().AddForce(Vector2.up * -poder);
        }
        else if (direcionataque == 2)
        {
            nuevaEspada.transform.Rotate(0, 0, -90);
            nuevaEspada.GetComponent<Rigidbody2D>().AddForce(Vector2.right * poder);
        }
        else if (direcionataque == 3)
        {
            nuevaEspada.transform.Rotate(0, 0, 90);
            nuevaEspada.GetComponent<Rigidbody2D>().AddForce(Vector2.right * -poder);
        }
    }
}
