/*
 * Keeps GUI objects pinned to points seen by the 2D world camera. Each frame, a world point is
 * converted to viewport coordinates by the world camera and back to world space by the GUI camera,
 * keeping the object's own z. Gui_cr moves itself to TargetVector. GuiPunkt spawns a marker from
 * the "GUI" pool on enable, makes it follow its own transform, and returns it on disable.
 */
using PathologicalGames;
using UnityEngine;

public class Gui_cr :MonoBehaviour{

    public Vector3 TargetVector;
    public Transform trans;

    public Camera worldCamera;
    public Camera guiCamera;

    void OnEnable()
    {
        trans = transform;
        worldCamera = Master.instance.Kamera2d;
        guiCamera = Master.instance.KameraGui;
    }

    void LateUpdate()
    {
        Vector3 screenpos = worldCamera.WorldToViewportPoint(TargetVector);
        screenpos = guiCamera.ViewportToWorldPoint(screenpos);
        trans.position = new Vector3(screenpos.x, screenpos.y, trans.position.z);
    }
}

public class GuiPunkt:MonoBehaviour
{
    public Transform Target;
    public Transform trans;

    public Camera worldCamera;
    public Camera guiCamera;

    void OnEnable()
    {
        trans = transform;
        if (Master.instance != null)
        {
            worldCamera = Master.instance.Kamera2d;
            guiCamera = Master.instance.KameraGui; 

        Target = PathologicalGames.PoolManager.Pools["GUI"].Spawn(ObiektyManager.instance.Wykrzyknik, Vector3.zero, Quaternion.identity);
        Target.localScale = new Vector3(0.5f,0.5f,0.5f);
        }
    }

    void OnDisable()
    {
		// Only a still-active marker is despawned. Target is cleared either way, so the next
		// OnEnable spawns a fresh one.
		if (Target != null && Target.gameObject.activeSelf) 
		{
			PathologicalGames.PoolManager.Pools["GUI"].Despawn(Target);
		}
        Target = null;
    }

    void LateUpdate()
    {
        if (Target != null)
        {
            Vector3 screenpos = worldCamera.WorldToViewportPoint(trans.position);
            screenpos = guiCamera.ViewportToWorldPoint(screenpos);
            Target.position = new Vector3(screenpos.x, screenpos.y, Target.position.z);
        }
    }
}
