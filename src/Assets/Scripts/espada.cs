/*
 * Runs on each sword spawned by the player's attack, destroying it after a short time and giving
 * the player back control. A normal sword lasts 0.1 seconds and re-enables both movement and
 * attacking. A special sword, made when the player attacks at full health, lasts 0.3 seconds,
 * re-enables only attacking and leaves a particulaespada behind. Either kind ends early when an
 * enemy sets des.
 */
using UnityEngine;

public class espada : MonoBehaviour
{

    float timer = 0.1f;
    float especialtimer = 0.3f;
    public bool especial;

    public GameObject particulaespada;
    public bool des;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        des = false;
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if(timer >= 0)
        {
            // For the first 0.1 seconds in both modes, this overrides each frame the direction
            // that ataque wrote into dirataque.
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetInteger("dirataque", 5);
        }

        if (!especial)
        {
            if (timer <= 0 || des == true)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<player>().sePuedeMover = true;
                GameObject.FindGameObjectWithTag("Player").GetComponent<player>().PuedeAtacar = true;
                Destroy(gameObject);
            }
        }
        else
        {
            especialtimer -= Time.deltaTime;
            if(especialtimer <= 0 || des == true)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<player>().PuedeAtacar = true;
                Instantiate(particulaespada, transform.position, transform.rotation);
                Destroy(gameObject);
            }
        }
    }
}
