using UnityEngine;

public class particulaespada : MonoBehaviour
{

    /// <summary>
    /// Lifetime in seconds. It is public, so each prefab can override it in the Inspector.
    /// </summary>
    public float timer = 0.2f;
  

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
   
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if(timer <= 0)
        {
            Destroy(gameObject);
        }
    }
}
