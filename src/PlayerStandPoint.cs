/*
 * Marks a player position; orden sets its place in up/down cycling.
 */
using UnityEngine;

public class PlayerStandPoint : MonoBehaviour
{
    public int orden;
}
