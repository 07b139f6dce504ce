/*
 * Runs a pooled body that stays pinned at its spawn position until the ball (Kulka.instance) comes
 * within 1000 units. After that, physics takes over: an upward push below StartY, a rocking spin
 * that flips direction every second, and a righting spin when tilted. With an ArmiaSkr, it also
 * calls for attacks now and then while the ball is within 500 units and to its left. It dies by
 * being drilled when the ball is underground, by layer-22 triggers, or by hitting layer 8 after
 * leaving layer 19. Each death runs Explo and then Zabij.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using System.Collections.Generic;

public class Ludka : MonoBehaviour {

	public float SmothF;
	public float Vel;

	public Transform trans;

	public float AngleRig;

	/// <summary>
	/// An AddAngularForce input of 2 changes angular velocity by -10 degrees per second.
	/// </summary>
	float AngleForce = 5;

	public Transform Skrawki;
	public Transform SkrawkiP;
	public Transform SkrawkiK;
	public float StartY;

	public bool Zabity;
	public int Nagroda = 5;

	/// <summary>
	/// Target that SmothF eases toward; CoJakisCZas flips it between -1 and 1.
	/// </summary>
	public float Fale = -1;

	public bool Widziana;
	public float odl;

	public Rigidbody2D Rig;

	public Vector3 StartPoz;

	public bool poZaWoda;

	public List<Transform> Ludki;
	public List<Animator> LudkiAnim;

	public bool wAtaku;
	public Transform Nabuj;
	public Armia ArmiaSkr;

	public Woda WodaSkr;

	void Awake()
	{
		Rig = GetComponent<Rigidbody2D> ();

		trans = transform;

		Skrawki = Resources.Load ("Prefab/CZ_Ludka", typeof(Transform)) as Transform;
		SkrawkiP = Resources.Load ("Prefab/CZ_LudkaP", typeof(Transform)) as Transform;
		SkrawkiK = Resources.Load ("Prefab/CZ_LudkaK", typeof(Transform)) as Transform;

		// The arrow prefab used by AtakLucznik is loaded only when Ludki is non-empty.
		if (Ludki.Count > 0) {
			
			Nabuj = Resources.Load ("Prefab/Strzala", typeof(Transform)) as Transform;
		}
	}

	void OnSpawned () {

		Fale = -1;
		SmothF = 0;
		Vel = 0;
		// StartY and StartPoz are read from the position at spawn, so the reassignment below
		// leaves it unchanged.
		StartY = trans.localPosition.y;
		StartPoz = trans.localPosition;
		StartCoroutine (CoJakisCZas ());
		// Starts far away so no attack check counts the ball as near before Update measures it.
		odl = 10000;
		wAtaku = false;
		Widziana = false;
		poZaWoda = false;
		Zabity = false;

		trans.localPosition = StartPoz;
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
		GetComponent<Rigidbody2D> ().angularVelocity = 0;

		if(ArmiaSkr != null)
			StartCoroutine (AtakCoJakisCZas ());
	}

	void OnDisable()
	{
		if (Ludki.Count > 0) {

		}
	}

	IEnumerator AtakCoJakisCZas () {
		while (true) {

			// Waits a random 1 to 3.4 seconds between checks.
			yield return new WaitForSeconds (Random.Range (1f, 3.4f));

			if (odl < 500 && Kulka.instance != null) {
		
				if (Kulka.instance.trans.position.x < trans.position.x && !wAtaku) {
					StartCoroutine (Atak ());
				}
			}
		}
	}

	IEnumerator Atak()
	{
		// wAtaku is cleared one frame later, which blocks a second Atak only in between.
		wAtaku = true;

		if (ArmiaSkr != null) {
			
			ArmiaSkr.Atak ();

			yield return null;
		}

		wAtaku = false;
	}

	public void AtakLucznik(int ktory)
	{
		// ktory indexes LudkiAnim; the arrow starts 5 units left of that archer.
		Vector3 Poz = new Vector3(LudkiAnim[ktory].transform.position.x - 5 , LudkiAnim[ktory].transform.position.y, 0);

		Transform Strzala = PoolManager.Pools["P"].Spawn (Nabuj, Poz, LudkiAnim[ktory].transform.rotation);

		float glosnosc = 100f / ObiektyManager.instance.OdlegloscOdP (trans .position);
		// Volume falls with distance and is capped at 1: at 400 units it is 0.25.
		glosnosc = glosnosc > 1 ? 1 : glosnosc;

		AudioManager.instance.Audio1FromString("WhipFast", Random.Range (0.87f, 1.34f), glosnosc);
		// Horizontal speed grows with distance: at 400 units the arrow gets (-250, 280).
		Strzala.GetComponent<Rigidbody2D>().velocity = new Vector2(-1*(50+(ObiektyManager.instance.OdlegloscOdP(trans.position) / 2)), 280);
	}




	void Update () {

		// With no Kulka the distance defaults to 50, which counts as near.
		odl = 50;
		if (Kulka.instance != null) {
			
			odl = Vector3.Distance (trans.position, Kulka.instance.trans.position);
		}

		if (odl < 1000 && !Widziana) {
			Widziana = true;

			Rig.isKinematic = false;
		}
		else if(!Widziana)
		{
			// Until first seen, the body is pinned to StartPoz with zero velocity each frame; once
			// seen, it stays non-kinematic for this spawn.
			trans.localPosition = StartPoz;
			Rig.velocity = new Vector2 (0, 0);
			Rig.angularVelocity = 0;
		}

		if (Widziana) {
			
			// Smooth time of 1 second, so the rocking input eases between -1 and 1 instead of
			// jumping.
			SmothF = Mathf.SmoothDamp (SmothF, Fale, ref Vel, 1);


			if (Ludki.Count > 0) {

				for (int i = 0; i < Ludki.Count; i++) {

					// Keeps each entry of Ludki upright whatever the body's rotation.
					Ludki [i].transform.eulerAngles = new Vector3 (0, 0, 0);
				}
			}

			AngleRig = trans.eulerAngles.z;

			// z runs 0 to 360; 270 to 350 is a clockwise tilt, so input -2 adds 10 degrees per
			// second counterclockwise to right it, and 10 to 270 gets the opposite. Near upright
			// it rocks with SmothF, and each branch damps the spin every frame.
			if (AngleRig > 270 && AngleRig < 350) {
				AddAngularForce (-2);
				GetComponent<Rigidbody2D> ().angularVelocity = GetComponent<Rigidbody2D> ().angularVelocity * 0.9f;
			}
			else if (AngleRig > 10 && AngleRig < 270) {
				AddAngularForce (2);
				GetComponent<Rigidbody2D> ().angularVelocity = GetComponent<Rigidbody2D> ().angularVelocity * 0.9f;
			}
			else
			{
				AddAngularForce (SmothF);
				GetComponent<Rigidbody2D> ().angularVelocity = GetComponent<Rigidbody2D> ().angularVelocity * 0.91f;
			} 
		}
	}

	void FixedUpdate()
	{
		// A force of 1000 times the mass gives an upward acceleration of 1000 while below StartY,
		// until poZaWoda is set.
		if (trans.localPosition.y < StartY && Widziana && !poZaWoda) {
		
			GetComponent<Rigidbody2D>().AddForce (new Vector2 (0f, 1000f*GetComponent<Rigidbody2D> ().mass));
		}
	}

	IEnumerator CoJakisCZas(){
		while (true) {

			yield return new WaitForSeconds (1);
			Fale = Fale == -1 ? 1 : -1;
		}
	}
		
	public void AddAngularForce(float input){
		
		if(input != 0){
		
			GetComponent<Rigidbody2D>().angularVelocity += -input * AngleForce;
		
		}

	}


	void OnTriggerExit2D (Collider2D other){

		// Ignores colliders tagged G; Zabity keeps a body already dying from being drilled again.
		if (other.gameObject.layer == 1 && other.tag != "G" && Kulka.instance.PodZiemiaOld && !Zabity) {
			
			Vector3 kierunek = new Vector3 (Kulka.instance.GetComponent<Rigidbody2D> ().velocity.x, Kulka.instance.GetComponent<Rigidbody2D> ().velocity.y, 0);

			kierunek = kierunek.normalized;

			StartCoroutine (Przewiercony (kierunek));

		}

		if (other.gameObject.layer==19) {
			
			// Once set, the upward push stops and a collision with layer 8 kills the body.
			poZaWoda = true;
		}
	}

	void OnTriggerEnter2D (Collider2D other){

		if (other.gameObject.layer == 22) {
		
			if (other.gameObject.tag=="N") {
			
				Explo ();

				Zabij ();
			}
			else if (other.gameObject.tag=="G") {
				
				// Tag G also spawns the Cpack2 prefab before exploding.
				Transform Cpak = Resources.Load ("Prefab/Cpack2", typeof(Transform)) as Transform;
				PoolManager.Pools["P"].Spawn (Cpak, transform.position, Quaternion.identity);

				Explo ();

				Zabij ();
			}

		}
	}
	void OnCollisionEnter2D(Collision2D other){

		if (other.gameObject.layer==8 && poZaWoda) {

			Explo ();

			Zabij ();
		}
	}

	IEnumerator Przewiercony(Vector3 kierunek)
	{
		AudioManager.instance.Audio3FromString ("explo2", Random.Range (0.89f, 1.22f), 1f);
		// Set at once so later trigger exits do not start a second kill; the impulse changes
		// velocity by 200 along the ball's direction, and the body explodes 0.1 seconds later.
		Zabity = true;

		Vector2 NewDir = new Vector2 (kierunek.x, kierunek.y);

		GetComponent<Rigidbody2D> ().AddForce (NewDir * (200f*GetComponent<Rigidbody2D> ().mass), ForceMode2D.Impulse);

		yield return new WaitForSeconds (0.1f);

		Explo ();

		Zabij ();

	}

	void Zabij()
	{
		// Removed from WodaSkr.Ludki before being returned to the pool.
		WodaSkr.Ludki.Remove (trans);
		PoolManager.Pools["P"].Despawn (trans);
	}

	void Explo()
	{
		
		if(ArmiaSkr != null)
		{
			// IleDesT counts every slot in WrogSkr, null ones too, and is passed to GdyUsuniete as
			// the slot index.
			int IleDesT = 0;
			foreach (Wrog wrog in ArmiaSkr.WrogSkr) {

				if (wrog != null) {
					
					wrog.SpamujDeth ();

					ArmiaSkr.GdyUsuniete (IleDesT);

					wrog.Usun ();
				}

				IleDesT++;
			}
		}

		Master.instance.ZliczanieDestuction (transform.position);

		Master.instance.Score (Nagroda, transform.position);
		Camera_T.instance.Shake (0.5f, 5.5f);

		AudioManager.instance.Audio3FromString("ExploKaroca", Random.Range (0.89f, 1.22f), 1f);

		// Red is set only around this spawn and white is restored right after.
		Master.instance.PartDymKol = new Color (0.8f, 0.2f, 0.2f, 1f);
		PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo, transform.position, Quaternion.identity);
		Master.instance.PartDymKol = Color.white;

		// Three debris pieces: one at the center and the others 40 units left and 60 units right,
		// each with a random upward velocity and spin.
		Transform nowyGorny = PoolManager.Pools["P"].Spawn (Skrawki, transform.position, Quaternion.identity);
		nowyGorny.GetComponent<Rigidbody2D>().velocity = new Vector2 (Random.Range (-10, 200), Random.Range (500, 600));
		nowyGorny.GetComponent<Rigidbody2D> ().angularVelocity = Random.Range (-300, 300);

		Transform nowyLewy = PoolManager.Pools["P"].Spawn (SkrawkiP, new Vector3 (transform.position.x - 40, transform.position.y, transform.position.z), Quaternion.identity);
		nowyLewy.GetComponent<Rigidbody2D>().velocity = new Vector2 (Random.Range (-10, 10), Random.Range (0, 200));
		nowyLewy.GetComponent<Rigidbody2D> ().angularVelocity = Random.Range (-300, 300);

		Transform nowyPrawy = PoolManager.Pools["P"].Spawn (SkrawkiK, new Vector3 (transform.position.x + 60, transform.position.y, transform.position.z), Quaternion.identity);
		nowyPrawy.GetComponent<Rigidbody2D>().velocity = new Vector2 (Random.Range (-10, 50), Random.Range (0, 200));
		nowyPrawy.GetComponent<Rigidbody2D> ().angularVelocity = Random.Range (-300, 300);

		Master.instance.IleStatkow ++;

		// PartKol and PartSize are set before the small particle spawn and are not restored.
		Master.instance.PartKol = Color.yellow;
		Master.instance.PartSize = 220;

		PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, transform.position, Quaternion.identity);

	}

}
