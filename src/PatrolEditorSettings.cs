/*
 * Holds the scene references shared by the patrol and waypoint editors, and on enable gives the
 * canvas the UI camera from CameraManager when an instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class PatrolEditorSettings : ComponentSingleton<PatrolEditorSettings>
{
    public WaypointEditor WaypointEditorPrefab;
    public Canvas Canvas;
    public CanvasGroup CanvasGroup;
    public ToggleGroup ToggleGroup;
    public LayerMask GroundLayers;

    [SortingLayer]
    public string SortingLayer;
    public Material LineMaterial;

    public Camera Camera { get; private set; }

    public void OnEnable()
    {
        if (CameraManager.HasInstance())
        {
            Camera = CameraManager.Instance.UiCamera;
        }

        Canvas.worldCamera = Camera;
    }
}
