/*
 * Swings the object's z rotation back and forth: a coroutine flips the target between MaxAngle and
 * MinAngle every speed seconds, and Update smooth-damps the current angle toward it.
 */
using UnityEngine;
using System.Collections;

public class Bujak : MonoBehaviour {

	public Transform trans;
	public float StartAngle;
	public float MaxAngle;
	public float MinAngle;
	float Angle;
	public float speed;
	float smoth;
	float Vel;

	void OnEnable () {
		trans = transform;
		// Each enable starts from a random angle within the limits.
		StartAngle = Random.Range(MinAngle,MaxAngle);
		Angle = MaxAngle;
		smoth = StartAngle;
		StartCoroutine(ObracajE());
	}

	IEnumerator ObracajE () {
		while(true){
			yield return new WaitForSeconds(speed);
			if(Angle == MaxAngle){
				Angle = MinAngle;
			}else{
				Angle = MaxAngle;
			}
		}
	}
	void Update()
	{	
		smoth = Mathf.SmoothDampAngle(smoth, Angle, ref Vel, speed);
		
		trans.localEulerAngles = new Vector3(0 ,0, smoth);
	}	
}
