/*
 * A singleton component holding the camera assigned for UI rendering.
 */
using UnityEngine;

public class CameraManager : ComponentSingleton<CameraManager>
{
    public Camera UiCamera;
}
