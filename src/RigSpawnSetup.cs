/*
 * Restores a rig of Rigidbody2D parts to their first pose on each reuse. The first OnEnable
 * records each part's local position and rotation. Every later enable calls Resetuj, which puts
 * them back and zeroes linear and angular velocity.
 */
using UnityEngine;

public class RigSpawnSetup : MonoBehaviour {

	public bool PierwszyRaz;
	public Rigidbody2D[] ElemntyRig;
	
	public Vector3[] StartPoz;
	public Vector3[] StartRot;
	
	void OnEnable ()
	{
		if(PierwszyRaz == false)
		{
			PierwszyRaz = true;
			StartPoz = new Vector3[ElemntyRig.Length];
			StartRot = new Vector3[ElemntyRig.Length];
			for(int i=0; i < ElemntyRig.Length; i++)
			{
				StartPoz[i] = ElemntyRig[i].transform.localPosition;
				StartRot[i] = ElemntyRig[i].transform.localEulerAngles;
			}
		}else
			if(PierwszyRaz == true)
		{
			Resetuj();
		}
	}
	
	public void Resetuj ()
	{
		for(int i=0; i < ElemntyRig.Length; i++)
		{
			ElemntyRig[i].transform.localPosition = StartPoz[i];
			ElemntyRig[i].transform.localEulerAngles = StartRot[i];
			ElemntyRig[i].velocity = Vector2.zero;
			ElemntyRig[i].angularVelocity = 0.0f;
		}
	}
}
