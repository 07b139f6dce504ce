/*
 * Shows a banner that slides in, holds, and slides out, then asks Master's TabliceSkr to remove
 * it. OnEnable sets the texts, picks the background by TabliceSkr.Shake, starts a flicker loop and
 * slides Napis and Tlo in from opposite sides. Each stage's tween completion starts the next, from
 * Koniec to Koniec2 to Koniec3. The camera zooms in while the banner is up.
 */
using UnityEngine;
using System.Collections;

public class Pasek : MonoBehaviour {

	public Transform Napis;
	public Transform Tlo;
	public GameObject[] Tla;
	public UILabel Text1;
	public UILabel Text2;

	public Transform[] Migacz;
	public Color[]  Kolor1;
	public Color[] Kolor2;
	

	GoTween Tween;

	private void Start () {

	}

	/// <summary>
	/// Loops with no exit of its own, flashing every 0.09 s; Ktory is 0 or 1, so Migacz, Kolor1 and
	/// Kolor2 need two entries each.
	/// </summary>
	IEnumerator MigaczE (int Ktory) {
		
		while(true) {
				yield return new WaitForSeconds(0.07f);
				
				Migacz[Ktory].gameObject.SetActive(false);
				Text1.color = Kolor1[Ktory];
				Text2.color = Kolor1[Ktory];
				
				yield return new WaitForSeconds(0.02f);
				
				Text1.color = Kolor2[Ktory];
				Text2.color = Kolor2[Ktory];
				
				Migacz[Ktory].gameObject.SetActive(true);
			}
	}

	private void OnEnable () {
		
		Text1.text =  Master.instance.TabliceSkr.Napis1 ;
		Text2.text =  Master.instance.TabliceSkr.Napis2;
		
		if ( Master.instance.TabliceSkr.Shake ) {
			Tla[0].SetActive(true);
			Tla[1].SetActive(false);
			Text2.gameObject.SetActive(true);
			StartCoroutine ( MigaczE(0) );
		}
		else {
			Tla[0].SetActive(false);
			Tla[1].SetActive(true);
			Text2.gameObject.SetActive(false);
			StartCoroutine( MigaczE(1) );
		}
		
		Camera_T.instance.ZoomInG = 110;
		
		Napis.localPosition = new Vector3(1000f, 0f, 0f);
		Tlo.localPosition = new Vector3(-1000f, 0f, 0f);
		
		Go.defaultEaseType = GoEaseType.Linear;
		// Only the Napis tween carries the callback; Tlo runs for the same 0.15 s, so both arrive
		// together.
		Go.to(Napis , 0.15f , new GoTweenConfig().localPosition( new Vector3(50,0,0) ).onComplete(o => Koniec()));
		
		
		Go.defaultEaseType = GoEaseType.Linear;
		Go.to(Tlo , 0.15f , new GoTweenConfig().localPosition( new Vector3(-50,0,0) ));
	}
	
	void Koniec () {
		if ( Master.instance.TabliceSkr.Shake ) {
			Camera_T.instance.Shake(2f, 3);
			
			Go.defaultEaseType = GoEaseType.QuadOut;
			Go.to(transform , 0.9f , new GoTweenConfig().shake(new Vector3(2f, 2f, 0), GoShakeType.Position));
		}
		
		Go.defaultEaseType = GoEaseType.Linear;
		Go.to(Napis , 0.6f , new GoTweenConfig().localPosition( new Vector3(-50f,0,0) ));
		
		
		Go.defaultEaseType = GoEaseType.Linear;
		Go.to(Tlo , 0.6f , new GoTweenConfig().localPosition( new Vector3(50,0,0) ).onComplete(o => Koniec2()));
		
	}
	
	void Koniec2 () {
		
		Camera_T.instance.ZoomInG = 0;
		
		Go.defaultEaseType = GoEaseType.Linear;
		Go.to(Napis , 0.15f , new GoTweenConfig().localPosition( new Vector3(-1000,0,0) ).onComplete(o => Koniec3()));
		
		Go.defaultEaseType = GoEaseType.Linear;
		Go.to(Tlo , 0.15f , new GoTweenConfig().localPosition( new Vector3(1000,0,0) ));
	}

	void Koniec3 () {
		Go.killAllTweensWithTarget(Napis);
		Go.killAllTweensWithTarget(Tlo);
		// The 0.9 s shake started in Koniec is still running 0.75 s later when this runs, so
		// killing tweens on transform cuts it short.
		Go.killAllTweensWithTarget(transform);
			
			Master.instance.TabliceSkr.ZabijTablice ();

		
	}
}
