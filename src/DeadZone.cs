/*
 * Destroys entering objects that carry the configured tag, then reports a point or a lost life to
 * the linked GameManager.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour
{
    public string objetoADestruir;
    public bool daPuntos;

    public GameManager gm;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(objetoADestruir))
        {
            Destroy(other.gameObject);

            // The object is destroyed even with no manager assigned; only the scoring is skipped.
            if (gm != null)
            {
                if (daPuntos)
                {
                    gm.ganaPuntos();
                }
                else
                {
                    gm.pierdeVida();
                }
            }
        }
    }
}
