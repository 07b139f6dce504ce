/*
 * Rozwalona hands each listed part to physics by clearing isKinematic.
 */
using UnityEngine;

public class Budowla : MonoBehaviour {

	public Rigidbody2D[] Czesci;

	void Start () {
	
	}

	public void Rozwalona () {
		foreach(Rigidbody2D a in Czesci){
			a.isKinematic = false;
		}
	}
}
