/*
 * When an object on layer 11, 22 or 24 enters the trigger, rotates this object over two seconds to
 * +90 or -90 degrees on z, picked by which side the object came from.
 */
using UnityEngine;
using System.Collections;

public class BujakT : MonoBehaviour {
	
	public Transform trans;
	GoTween MojAnim;

	public int Kierunek;
	public bool wAnim;

	void Start () {
		trans = transform;
	}
	
	void OnTriggerEnter2D(Collider2D other) { 
		if(other.gameObject.layer == 11 || other.gameObject.layer == 24 || other.gameObject.layer == 22 ){
			if(wAnim == false){
				if(other.gameObject.transform.position.x > trans.position.x){
					Kierunek = 1;
				}else{
					Kierunek = -1;
				}

				StartCoroutine(Animuj());
			}
		}
	}
	
	IEnumerator Animuj () {
		wAnim = true;
		// Clearing the collider and setting wAnim both block re-triggering until the two-second
		// wait ends.
		GetComponent<Collider2D>().enabled = false;

		if(MojAnim != null){
			MojAnim.destroy();
			Go.removeTween(MojAnim);
		}
		
		Go.defaultEaseType = GoEaseType.BackIn;
		MojAnim = Go.to(trans, 2f, new GoTweenConfig().localEulerAngles(new Vector3(0, 0, Kierunek*90)));

		yield return new WaitForSeconds(2f);

		wAnim = false;
		GetComponent<Collider2D>().enabled = true;
	}
}
