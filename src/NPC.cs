/*
 * On catching a beer, destroys it, moves toward negative x for two seconds, stops for two more,
 * then heads toward positive x and spawns objetoADevolver at spawnPoint.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
    public GameObject objetoADevolver;
    private HorizMovement horiz;
    public GameObject spawnPoint;

    /// <summary>
    /// Ignores further beers until the drinking sequence finishes, so each customer takes one beer
    /// at a time.
    /// </summary>
    private bool esperandoCerv = true;

    void Start()
    {
        horiz = GetComponent<HorizMovement>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (esperandoCerv)
        {
            if (other.CompareTag("destBeer"))
            {
                Destroy(other.gameObject);
                esperandoCerv = false;

                horiz.direccion = -1;

                Invoke("empiezaABeber",2);

            }
            
        }
    }

    void empiezaABeber()
    {
        horiz.direccion = 0;
        Invoke("terminaDeBeber", 2);
    }
    void terminaDeBeber()
    {
        esperandoCerv = true;
        horiz.direccion = 1;

        
        GameObject cosa = Instantiate(objetoADevolver);
        cosa.transform.position = spawnPoint.transform.position;
    }
}
