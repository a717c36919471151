/*
 * Exposes the object's current transform position as its position.
 */
using UnityEngine;

public class Mover : BaseComponent
{
    public Vector3 Position => transform.position;
}
