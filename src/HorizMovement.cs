/*
 * Slides the object along x at direccion times velxunitPerSeconds units per second, forcing z to
 * 0.
 */
using UnityEngine;

public class HorizMovement : MonoBehaviour
{
    public float velxunitPerSeconds;
    public float direccion;
	
	void Update ()
    {

        transform.position =
            new Vector3(transform.position.x + direccion * velxunitPerSeconds * Time.deltaTime,
                transform.position.y,
                0);
    }
}
