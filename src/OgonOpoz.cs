/*
 * Each physics step, eases this object toward target's position with SmoothDamp, catching up in
 * about TimeDamp seconds.
 */
using UnityEngine;

public class OgonOpoz : MonoBehaviour {
	public Transform target;
	private float VelPlayer;	
	private float Angle;	
	public float Vel2;
	private Transform trans;
	public Vector3 Vel = Vector3.zero;
	public float TimeDamp = 0.4f;
	
	void Start () {
		trans = transform;
	}

	void FixedUpdate () {
			trans.position = Vector3.SmoothDamp(trans.position , target.position, ref Vel, TimeDamp);
	}
}
