// Stand-in for Unity's Camera: a screen point is a world point here.
using System.Linq;

namespace UnityEngine;

public class Camera : Behaviour
{
    public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(camera => camera.gameObject.tag == "MainCamera");

    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        return position;
    }
}
