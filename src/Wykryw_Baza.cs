/*
 * Once the player passes this object's x, it calls TerenSkr.GdyNowaBaza and Master.StartBossF,
 * then deactivates itself. That deactivation stops the check, so the calls happen once per enable.
 */
using UnityEngine;
using System.Collections;

public class Wykryw_Baza : MonoBehaviour {
	
	public int AkcjaState;
	
	public float Zasieg = 30;
	
	Transform trans;
	public LayerMask MaskaDoWukrycia;
	
	public bool Poczekaj;
	
	public Teren TerenSkr;
	
	void Start () {
		trans = transform;
	}
	
	void OnEnable () {
		StartCoroutine(Wykrywaj());
	}
			
	IEnumerator Wykrywaj() {
			
		while(true) {
				
			yield return new WaitForEndOfFrame();
			
			if (trans.position.x < Master.instance.Player.transform.position.x) {
				Wykryto();
			}
		}	
	}
		
	void Wykryto() {
		
		TerenSkr.GdyNowaBaza();
		
		Master.instance.StartBossF();
		
		gameObject.SetActive(false);
	}
}
