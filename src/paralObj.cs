/*
 * Moves the object against the camera by a 1/Speed share of the camera's position, for parallax.
 */
using UnityEngine;

public class paralObj : MonoBehaviour {
	
	public Transform kam;
	private Transform trans;
	public float Speed;
	public Vector3 StartPoz;
	
	void Start () {	
		trans = transform;
		kam = Camera_T.instance.transform;
		StartPoz = trans.position;
		
		}

	void FixedUpdate () {
		// Speed 4 and a camera x of 100 put the object 25 units left of its start.
		Vector3 targetPoz = StartPoz - new Vector3( kam.position.x / Speed , kam.position.y / Speed , 0);
		
		Vector3 moveOfset = targetPoz - trans.position;

		trans.position = trans.position + moveOfset;
	}
}
