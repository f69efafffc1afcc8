/*
 * Marks a doorway and links it to the matching door of an adjacent room.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public Door connectedTo;
}
