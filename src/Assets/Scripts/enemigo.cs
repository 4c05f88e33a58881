/*
 * Moves an enemy in one of four random directions and swaps its sprite to face that way. It picks
 * a new direction every 1.5 seconds, or when it hits an object tagged "pared". A trigger from an
 * "Espada" object costs one health point, destroys the enemy at zero or below, and flags the sword
 * so it removes itself. Physical contact with the player takes one point of the player's current
 * health.
 */
using UnityEngine;

public class enemigo : MonoBehaviour
{
    public int salud;

    private SpriteRenderer spriteRenderer;
    public int velocidad;

    /// <summary>
    /// Defaults to 0, so the enemy moves up until the first re-roll; movimiento maps 0 to 3 to up,
    /// down, left and right.
    /// </summary>
    private int direccion;
    public Sprite mirararriba;
    public Sprite mirarabajo;
    public Sprite mirarizquierda;
    public Sprite mirarderecha;

    float timer = 1.5f;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            timer = 1.5f;
            // The integer overload of Random.Range excludes the upper bound, giving 0 to 3, one
            // value per direction.
            direccion = Random.Range(0, 4);
        }
        movimiento();
    }

    void movimiento()
    {
        if (direccion == 0)
        {
            transform.Translate(0, velocidad * Time.deltaTime, 0);
            spriteRenderer.sprite = mirararriba;
        }
        else if (direccion == 1)
        {
            transform.Translate(0, -velocidad * Time.deltaTime, 0);
            spriteRenderer.sprite = mirarabajo;
        }
        else if (direccion == 2)
        {
            transform.Translate(-velocidad * Time.deltaTime, 0, 0);
            spriteRenderer.sprite = mirarizquierda;
        }
        else if (direccion == 3)
        {
            transform.Translate(velocidad * Time.deltaTime, 0, 0);
            spriteRenderer.sprite = mirarderecha;
        }

    }

    private void OnTriggerEnter2D(Collider2D col)
    {

        if (col.gameObject.tag == "Espada")
        {
            salud--;
            if (salud <= 0)
            {
                Destroy(gameObject);
            }
            // Setting des makes the espada's Update destroy the sword on its next frame instead of
            // waiting out its timer.
            GameObject.FindGameObjectWithTag("Espada").GetComponent<espada>().des = true;
        }


    }

    private void OnCollisionEnter2D(Collision2D col)
    {

        if(col.gameObject.tag == "Player")
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<player>().saludActual-=1;
        }

        if(col.gameObject.tag == "pared")
        {
            direccion = Random.Range(0, 4);
        }


    }
}
