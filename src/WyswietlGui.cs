/*
 * Pins this object to a world point as seen through the GUI camera. The point is either 50 above
 * the player or the Target captured at enable. It is converted from world to viewport to GUI world
 * space, keeping its own z.
 */
using UnityEngine;

public class WyswietlGui : MonoBehaviour
{
	public Vector3 Target;
	public Transform trans;
	public Camera worldCamera;
	public Camera guiCamera;
	
	public bool NieNaSmoku;
 
	void Start () {
		trans = transform;
		worldCamera = Master.instance.Kamera2d;
		guiCamera = Master.instance.KameraGui;
	}
	
	void OnEnable () {
		Target = Master.instance.PozSuperJump;
	}
 
	void LateUpdate () {
		Vector3 pos = Vector3.zero;
		if (!NieNaSmoku) {
		pos = worldCamera.WorldToViewportPoint(new Vector3(Master.instance.Player.position.x, Master.instance.Player.position.y+50, Master.instance.Player.position.z));
		}
		else {
			pos = worldCamera.WorldToViewportPoint(new Vector3(Target.x, Target.y, Target.z));
		}
		pos = guiCamera.ViewportToWorldPoint(pos);
		trans.position = new Vector3(pos.x, pos.y, trans.position.z);
	}
}
