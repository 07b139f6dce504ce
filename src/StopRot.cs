/*
 * Resets the object's world rotation to zero every frame, so it stays unrotated whatever its
 * parent does.
 */
using UnityEngine;

public class StopRot : MonoBehaviour 
{
	private Transform trans;

	void Start(){
		trans = transform;
	}

	void Update(){
		trans.eulerAngles = new Vector3(0,0,0);
	}
}
