/*
 * Non-generic subclass of UnityEvent<Vector2>, used here for resize notifications.
 */
using UnityEngine;
using UnityEngine.Events;

public class Vector2Event : UnityEvent<Vector2>
{
}
