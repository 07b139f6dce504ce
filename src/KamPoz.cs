/*
 * Keeps a GUI element over a moving world object: each frame it converts Target's position through
 * the world camera's viewport into a position for the GUI camera.
 */
using UnityEngine;

public class KamPoz : MonoBehaviour {

    public Camera worldCamera;
    public Camera guiCamera;
    public Transform Target;
    public Transform trans;
    public bool IfLeft = false;

    // Use this for initialization
    void Start()
    {
        trans = transform;
        worldCamera = Master.instance.Kamera2d;
        guiCamera = Master.instance.KameraGui;
    }

    void LateUpdate()
    {
        if (Target != null)
        {
            Vector3 viewportPosition = worldCamera.WorldToViewportPoint(Target.position);
            Vector3 guiPosition = guiCamera.ViewportToWorldPoint(viewportPosition);
            // Only x and y follow the target; the element keeps its own z, so it stays at its
            // depth in the GUI camera.
            trans.position = new Vector3(guiPosition.x, guiPosition.y, trans.position.z);
        }
    }
}
