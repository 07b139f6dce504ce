/*
 * Moves the object vertically: it eases toward StartY + 200 until within 10 of it. StartY is then
 * dropped to 800 below the original start, and y follows a SmoothDamp toward that with a 2-second
 * smooth time.
 */
using UnityEngine;

public class Strzala : MonoBehaviour {

	public float Skala;
	public Transform trans;
	public float StartY_;
	public float StartY;
	public float SmothDampp;
	public float Vel;
	
	void Start () {
		trans = transform;
		StartY = trans.position.y;
		StartY_ = StartY;

		// The damped value starts at the top target, so the downward move begins from that height.
		SmothDampp = StartY + 200;
		Vel = 0;
	}
	
	void Update () {
		if( trans.position.y + 10 > StartY + 200){
			StartY = StartY_ - 800;
			print("Tim" + Time.time);
			SmothDampp = Mathf.SmoothDamp( SmothDampp, StartY, ref Vel, 2);
			trans.position = new Vector3(trans.position.x, SmothDampp, trans.position.z);
		} else {
			trans.position = Vector3.Lerp(trans.position, new Vector3(trans.position.x, StartY + 200, trans.position.z), 3 * Time.deltaTime);
		}
	}
}
