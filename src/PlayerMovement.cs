/*
 * Moves the player between PlayerStandPoint positions ordered by orden, wrapping at both ends with
 * the arrow keys, and spawns ObjetoADisparar at the player on Space.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    int current;
    public GameObject ObjetoADisparar;

    /// <summary>
    /// Seeded far out of range so the first point seen replaces both bounds.
    /// </summary>
    private int maxPoint = -100000;
    private int minPoint = 100000;

    void Start ()
    {
	    PlayerStandPoint[] points = FindObjectsOfType<PlayerStandPoint>();

	    foreach (PlayerStandPoint p in points)
	    {
	        int n = p.orden;

            if(n > maxPoint)
	        {
	            maxPoint = n;
	        }
            if(n < minPoint)
            {
	            minPoint = n;
	        }

	    }

        MoveToStandPoint(minPoint);
	}
	
	void Update ()
    {
        if(Input.GetKeyDown(KeyCode.DownArrow))
        {
            if(current == maxPoint)
            {
                MoveToStandPoint(minPoint);
            }
            else
            {
                // Steps assume consecutive orden values; after a gap, current holds a number no
                // point has and the player stays put.
                MoveToStandPoint(current + 1);
            }
        
            
        }

        if(Input.GetKeyDown(KeyCode.UpArrow))
        {
            if(current == minPoint)
            {
                MoveToStandPoint(maxPoint);
            }
            else
            {
                MoveToStandPoint(current - 1);
            }
        }

        if(Input.GetKeyDown(KeyCode.Space))
        {
            GameObject beer = Instantiate(ObjetoADisparar);
            beer.transform.position = transform.position;
        }
	}

    /// <summary>
    /// Records n even if no point matches; with duplicate orden, the last match found wins.
    /// </summary>
    void MoveToStandPoint(int n)
    {
        current = n;

        PlayerStandPoint[] points = FindObjectsOfType<PlayerStandPoint>();

        foreach(PlayerStandPoint p in points)
        {
            if(p.orden == n)
            {
                transform.position = p.gameObject.transform.position;
            }
        }
    }

}
