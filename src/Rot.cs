/*
 * Spins the object about Z at Speed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Rot : MonoBehaviour {

	public float Speed = 1.0f;
	
	void Start () {
	
	}

	void Update () 
	{
		transform.Rotate(new Vector3(0, 0, Speed * Time.deltaTime));

	}
}
