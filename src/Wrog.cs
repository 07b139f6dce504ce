/*
 * Drives one pooled enemy. The public State(id) call starts coroutine behaviours that set Speed
 * and Kierunek, and the setters of those two properties drive the Animator. Update turns Speed
 * into Rigidbody2D velocity and eases the rotation toward the ground slope that GroundCheck
 * samples. Trigger contacts build a launch vector in wektor and call Zabij, which scores the kill,
 * despawns the enemy and spawns a corpse that carries that vector. OnEnable resets the fields for
 * reuse from the "P" pool and restarts Sprawdzaj, which despawns enemies left far behind the
 * player or close to the level end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class Wrog : MonoBehaviour 
{	
	public bool RunOnStart;
	/// <summary>
	/// Backing value for Speed. Write through Speed so that the Run flag and the facing follow the
	/// change.
	/// </summary>
	public float SpeedTemp;
	public int KierunekTemp;
	public Armia ArmiaSkr;
	public int IdArm;
	public Rigidbody2D Rig;
	public string DzwiekStrzalu="Whoosh";
	public LayerMask PodlozeMAska;
	public Transform trans;
	public Vector3 TargRot;
	public Transform Trzymak;
	public Transform WluczniaKont;
	
	public float NabujForceX=100;
	public float NabujForceY=280;
	public float MaxSpeed = 300;
	
	public Transform Nabuj;
	
	public bool Dym;
	
	public Animator Anim;
	
	/// <summary>
	/// AngleSmoth is the rotation actually applied to the body, and Vel is the state that
	/// SmoothDampAngle carries from one frame to the next.
	/// </summary>
	private float AngleSmoth;
	private float Vel;
	
	/// <summary>
	/// Current behaviour id. The loops in StateE for states 4, 5 and 6 poll it and end at their
	/// next check once it changes. The state 7 loop and the underwater loop never exit.
	/// </summary>
	public int StateId;
	
	public int IleMamKasy=1;
	public int Nagroda=5;
	
	public bool Wlocznik;
	
	public Transform RycerzDeth;
	Vector3 PozZabijaka;
	public AudioClip[] SKiled;
	
	public float Odl;
	
	public Wykrywacz WykrSkr;
	
	float Angle;
	public LayerMask whatIsGround;
	
	public string NabujNazwa;
	
	public bool PodWoda;
	
	public Transform Zabijak;
	
	public GameObject Lud;
	public bool ZamrozonyT;
	
	public string[] ChargeA;
	
	public bool OkrzykNaPowitanie;
	
	/// <summary>
	/// The sign of the value also sets Kierunek: -50 makes it -1, 80 makes it 1, and 0 keeps the
	/// current facing. Run is on for any nonzero value, and the Animator is left alone while
	/// frozen.
	/// </summary>
	public float Speed {
		get {
			return SpeedTemp;
		}
		set {
			SpeedTemp = value;
			
			if (SpeedTemp == 0) {
				if (!Zamrozony) {
					Anim.SetBool("Run", false);
				}
			}
			else {
				if (!Zamrozony) {
					Anim.SetBool("Run", true);
				}
			}
			
			if (SpeedTemp < 0) {
				if (Kierunek >= 0) {
					Kierunek = -1;
				}
			}
			
			if (SpeedTemp > 0) {
				if (Kierunek <= 0) {
					Kierunek = 1;
				}
			}
		}	
	}
	
	/// <summary>
	/// A value of 1 turns the Anim child 180° on Y, and any other value resets it to 0°. Atak also
	/// uses this value as the sign of the projectile's velocity.
	/// </summary>
	public int Kierunek {
		get {
			return KierunekTemp;
		}
		set {
			KierunekTemp = value;
			if (KierunekTemp == 1) {
				if (!Zamrozony) {
					Anim.transform.localEulerAngles =new Vector3(0, 180, 0);
				}
			}
			else {
				if (!Zamrozony) {
					Anim.transform.localEulerAngles =new Vector3(0, 0, 0);
				}
			}
		}	
	}
	
	/// <summary>
	/// Every write of true spawns a particle, plays the ice sound and increments
	/// Master.instance.IloscZamrozonych, so a repeated true write counts again. Writing false only
	/// hides Lud and re-enables the Animator, and only when Lud is set.
	/// </summary>
	public bool Zamrozony{
		get {
			return ZamrozonyT;
		}
		set{
			ZamrozonyT = value;
			if (!Zamrozony) {
				if (Lud != null) {
					Lud.SetActive(false);	
					Anim.enabled = true;
				}
			}
			else {
				
				if (Zamrozony) {
					
					Master.instance.PartKol = Color.white;
					Master.instance.PartSize = 40;
					PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, trans.position, Quaternion.identity);
					AudioManager.instance.Audio2FromString("IceFroz", Random.Range(0.89f, 1.22f), 1);
					Master.instance.IloscZamrozonych++;
					if (Lud != null) {
						Lud.SetActive(true);	
						Anim.enabled = false;
					}
					if (Zabijak != null) {
						Zabijak.gameObject.SetActive(false);
					}
				}
			}
		}
	}
	
	void Awake () {
		
		trans = transform;
		
		// The prefab is loaded by name and cast with as, so a missing asset leaves Nabuj null
		// instead of throwing here.
		Nabuj = Resources.Load ("Prefab/"+NabujNazwa, typeof(Transform)) as Transform;
		
		Rig = gameObject.GetComponent<Rigidbody2D>();
		
	}
	
	IEnumerator Sprawdzaj() {
		
		// Every 0.5 s this resamples the slope. It then calls Usun when the enemy is more than 300
		// left of the player or within 100 of PozKoniec.x. With no player, the distance checks are
		// skipped.
		while (gameObject.activeSelf) {
			GroundCheck();
			yield return new WaitForSeconds(0.5f);
			
			if (Master.instance.Player != null) {
				if (trans.position.x < Master.instance.Player.position.x-300) {
					Usun();
				}
				if (trans.position.x > Master.instance.PozKoniec.x - 100) {
					Usun();
				}
			}
		}
	}
	
	/// <summary>
	/// Zamrozony is cleared first because the Speed and Kierunek setters skip the Animator while
	/// frozen. Speed = 0 and Kierunek = -1 then turn Run off and face the enemy left.
	/// </summary>
	void OnEnable () {
		Zamrozony=false;
		if (Zabijak != null) {
			Zabijak.gameObject.SetActive(true);
		}
		Speed = 0;
		StateId = 0;
		Trzymak.gameObject.SetActive(true);
		
		Kierunek = -1;
		WykrSkr.Poczekaj = false;
		OkrzykNaPowitanie = false;
		
		// Default corpse velocity, used when Zabij runs before any trigger has set one.
		wektor  = new Vector3(0.5f, 0.7f, 0);
		
		StartCoroutine(Sprawdzaj());
		
		PodWoda = false;
		
	}
	
	/// <summary>
	/// Pool despawn callback. Before reuse it puts back a solid collider, a dynamic body, an active
	/// detector and RunOnStart set to false.
	/// </summary>
	void OnDespawned () {
		GetComponent<Collider2D>().isTrigger = false;
		Rig.isKinematic = false;
		WykrSkr.gameObject.SetActive(true);
		RunOnStart = false;
	}
	
	void Update () {
		if (!PodWoda) {
			if (!Zamrozony) {
				// Horizontal speed is forced every frame, while vertical speed is left to physics,
				// so gravity and jump impulses still act.
				Rig.velocity = new Vector2(Speed, Rig.velocity.y);
			}
			else {
				if (Zamrozony) {
					Rig.velocity = Vector2.zero;
				}
			}
		}
		else {
			// In water the body moves at a third of Speed (240 becomes 80), whether or not it is
			// frozen.
			Rig.velocity = new Vector2(Speed/3, Rig.velocity.y);
		}
		// Eases toward Angle with about 0.1 s of smoothing. Angle itself changes only every half
		// second.
		AngleSmoth = Mathf.SmoothDampAngle( AngleSmoth, Angle, ref Vel, 0.1f );
		Rig.rotation = AngleSmoth;
	}
	
	/// <summary>
	/// Casts two rays 20 units straight down from points 3 units either side of the enemy and takes
	/// the angle of the line between the two hits. Because both rays are vertical, dif.x is 6. With
	/// hits at y 0 and y 1 the angle is atan2(1, 6), about 9.5°. If either ray misses, Angle keeps
	/// its old value.
	/// </summary>
	void GroundCheck() {

		Vector3 DownL = new Vector3(trans.position.x - 3, trans.position.y, 0);
		Vector3 DownP = new Vector3(trans.position.x + 3, trans.position.y, 0);
		
		RaycastHit2D hitL = Physics2D.Raycast (DownL,new Vector3(0,-1,0),20, PodlozeMAska);
		RaycastHit2D hitP = Physics2D.Raycast (DownP,new Vector3(0,-1,0),20, PodlozeMAska);
		
		if(hitL.collider != null && hitP.collider != null){
			
			Vector3 dif = hitP.point - hitL.point;
			Angle = Mathf.Atan2 (dif.y, dif.x) * Mathf.Rad2Deg;
		}
    }
	
	/// <summary>
	/// StateId is set before the coroutine starts, so older loops see the new id at their next
	/// check. They are not stopped explicitly.
	/// </summary>
	public void State(int id) {
		StateId = id;
		StartCoroutine(StateE(id));
	}
	
	IEnumerator StateE(int id) {
		
		if (id == 3) {
			
			Speed = 0;
			
			Anim.Play("Atack");
			
			
			// Volume is 100 divided by the distance to the player, capped at 1. A distance of 50
			// gives 2, which is capped to 1.
			float Volumeee = 100/ObiektyManager.instance.OdlegloscOdP(trans.position);
			Volumeee=Volumeee>1f?1f:Volumeee;
			AudioManager.instance.Audio1FromString("A_Wlucz", Random.Range(0.89f, 1.12f), Volumeee);
			
			yield return new WaitForSeconds(0.7f);
			
			State(4);
		}
		
		if (StateId == 4) {
			// Integer Random.Range excludes the maximum, so the speed is 120 to 249. The wait loop
			// only keeps the coroutine alive while the state stays 4.
			Speed = Random.Range(120, 250);
			
			while(StateId == 4){
				yield return new WaitForSeconds(Random.Range(8, 15));
			}
		}
		
		if (StateId == 5) {
			
			yield return new WaitForSeconds(Random.Range(0f, 0.9f));
			
			// The speed follows Master.instance.OldVel. With OldVel 200 and MaxSpeed 300 it is 220
			// here and 180 at the 0.9 steps. At or above MaxSpeed it becomes MaxSpeed plus -20 to
			// 19.
			if (Master.instance.OldVel < MaxSpeed) {
				Speed = Master.instance.OldVel*1.1f;
			}	
			else {
				Speed = MaxSpeed+Random.Range(-20, 20);
			}
			
			// Each pass shouts, runs, attacks, plays two sounds, then stops facing left for 3.5 s
			// before turning right again at 120 to 249.
			while(StateId == 5){
				
				float Volumeee = 100/ObiektyManager.instance.OdlegloscOdP(trans.position);
				Volumeee=Volumeee>1f?1f:Volumeee;
				AudioManager.instance.Audio1FromString(AudioKontener.instance.AAA[Random.Range(0, AudioKontener.instance.AAA.Length)], Random.Range(0.89f, 1.12f), Volumeee);
				
				if (Master.instance.OldVel < MaxSpeed) {
					Speed = Master.instance.OldVel*0.9f;
				}	
				else {
					Speed = MaxSpeed+Random.Range(-20, 20);
				}
				
				Kierunek = 1;
				
				yield return new WaitForSeconds(Random.Range(0.9f, 1.2f));
				
				
				if (Master.instance.OldVel < MaxSpeed) {
					Speed = Master.instance.OldVel*1.1f;
				}	
				else {
					Speed = MaxSpeed+Random.Range(-20, 20);
				}
				
				Anim.Play("Atack");
				
				yield return new WaitForSeconds(2);
				
				if (Master.instance.OldVel < MaxSpeed) {
					Speed = Master.instance.OldVel*0.9f;
				}	
				else {
					Speed = MaxSpeed+Random.Range(-20, 20);
				}
				
				Volumeee = 100/ObiektyManager.instance.OdlegloscOdP(trans.position);
				Volumeee=Volumeee>1f?1f:Volumeee;
				AudioManager.instance.Audio1FromString(AudioKontener.instance.TarczownikAtak[Random.Range(0, AudioKontener.instance.TarczownikAtak.Length)], Random.Range(0.89f, 1.12f), Volumeee);
				
				yield return new WaitForSeconds(1);
				
				Volumeee = 100/ObiektyManager.instance.OdlegloscOdP(trans.position);
				Volumeee=Volumeee>1f?1f:Volumeee;
				AudioManager.instance.Audio2FromString(AudioKontener.instance.Metal_Pac, Random.Range(0.89f, 1.12f), Volumeee);
				
				Speed = 0;
				
				Kierunek = -1;
				
				yield return new WaitForSeconds(3.5f);
				
				Kierunek = 1;
				
				
				Speed = Random.Range(120, 250);
			}
		}
		
		if (StateId == 6) {
			
			Anim.Play("Atack_GdyStoi");
			
			float Volumeee = 100/ObiektyManager.instance.OdlegloscOdP(trans.position);
			Volumeee=Volumeee>1f?1f:Volumeee;
			AudioManager.instance.Audio3FromString(ChargeA[Random.Range(0, ChargeA.Length)], Random.Range(0.89f, 1.12f), Volumeee);
			
			
			yield return new WaitForSeconds(Random.Range(0.26f, 0.6f));
			
			if (Master.instance.OldVel < MaxSpeed) {
				Speed = Master.instance.OldVel*1.1f;
			}	
			else {
				Speed = MaxSpeed+Random.Range(-20, 20);
			}
			
			// Grows by 0.1 each pass, so the factor 1.1-spowolnienie shrinks: 0.8 on the fourth pass.
			// From the twelfth pass it is negative, which makes Speed negative and turns the enemy
			// left.
			float spowolnienie = 0;
			
			// A pass ends early only if the enemy enters water. When the loop ends, the PodWoda
			// branch below takes over.
			while (StateId == 6 && !PodWoda) {
				if (Master.instance.OldVel < MaxSpeed) {
					Speed = Master.instance.OldVel*(1.1f-spowolnienie);
				}	
				else {
					Speed = MaxSpeed+Random.Range(-20, 20);
				}
				
				yield return new WaitForSeconds(1);
				// When stuck at a speed above 50, the enemy runs on at 80 to 239 for 0.56 to 1.12
				// s, then stops and plays the standing attack for 2.5 s.
				if (CheckIfNotStuck() && Speed > 50) {
					Kierunek = -1;
					Speed = Random.Range(80, 240);
					yield return new WaitForSeconds(Random.Range(0.56f, 1.12f));
					Speed = 0;
					Anim.Play("Atack_GdyStoi");
					yield return new WaitForSeconds(2.5f);
				}
				
				// When the player is slower than 100 and the enemy is more than 20 to its right,
				// the enemy stops facing left, attacks, and then runs at 100 to 149.
				if (Master.instance.OldVel < 100) {
					if (Master.instance.Player.position.x+20 < trans.position.x) {
						Speed = 0;
						Kierunek = -1;
						Anim.Play("Atack_GdyStoi");
						yield return new WaitForSeconds(0.5f);
						Speed = Random.Range(100, 150);
						yield return new WaitForSeconds(0.5f);
					}
					else {
						if (Master.instance.OldVel < MaxSpeed) {
							Speed = Master.instance.OldVel*1f;
						}
						else {
							Speed = MaxSpeed+Random.Range(-20, 20);
						}
					}
				}
				else {
					if (Master.instance.OldVel < MaxSpeed) {
						Speed = Master.instance.OldVel*1f;
					}
					else {
						Speed = MaxSpeed+Random.Range(-20, 20);
					}
				}
				
				// When more than 500 ahead of the player, it holds still facing left, rechecking
				// every 0.1 s, until the gap is 200 or less.
				if (trans.position.x-Master.instance.Player.position.x >500) {
					Speed = 0;
					Kierunek = -1;
					while(trans.position.x-Master.instance.Player.position.x > 200){
						yield return new WaitForSeconds(0.1f);
						Kierunek = -1;
						Speed = 0;
					
					}
					Anim.Play("Atack_GdyStoi");
					yield return new WaitForSeconds(1f);
					Kierunek = 1;
					// On the third pass spowolnienie is 0.2, so this gives 100 to 199 times 0.9.
					Speed = Random.Range(100, 200)*(1.1f-spowolnienie);
				}
				
				Anim.Play("Atack");

				// This step does not cap at MaxSpeed: OldVel 300 gives 300 on the first pass and
				// 240 on the third.
				Speed = Master.instance.OldVel*(1f-spowolnienie);
				
				yield return new WaitForSeconds(1.5f);
				
				if (CheckIfNotStuck() && Speed > 50) {
					Kierunek = -1;
					Speed = Random.Range(80, 240);
					print("Cofam");
					yield return new WaitForSeconds(Random.Range(0.56f, 1.12f));
					Speed = 0;
					Anim.Play("Atack_GdyStoi");
					yield return new WaitForSeconds(2.5f);
				}
				if (Master.instance.OldVel < MaxSpeed) {
					Speed = Master.instance.OldVel*(1.1f-spowolnienie);
				}
				else {
					Speed = MaxSpeed+Random.Range(-20, 20);
				}
				yield return new WaitForSeconds(1.5f);
				
				spowolnienie+=0.1f;
			}
			// In water the enemy wanders at 50 to 149, rolled again every second, for the rest of
			// this coroutine.
			if (PodWoda) {
				while (true) {
					Speed = Random.Range(50, 150);
					yield return new WaitForSeconds(1);
				}
			}
		}
		
		if (StateId == 7) {
			
			Speed = 0;
			
			// RunOnStart skips the opening attack and shouts, and the enemy goes straight into the
			// run loop.
			if (!RunOnStart) {
				Anim.Play("Atack");
				float Volumeee = 100/ObiektyManager.instance.OdlegloscOdP(trans.position);
				Volumeee=Volumeee>1f?1f:Volumeee;
				if (ExtRandom<bool>.SplitChance()) {
					AudioManager.instance.Audio1FromString("A_Atak1", Random.Range(0.89f, 1.12f), Volumeee);
				}
				else {
					AudioManager.instance.Audio1FromString("A_Atak2", Random.Range(0.89f, 1.12f), Volumeee);
				}
				
				yield return new WaitForSeconds(1.5f);
				
				Volumeee = 100/ObiektyManager.instance.OdlegloscOdP(trans.position);
				Volumeee=Volumeee>1f?1f:Volumeee;
				if (ExtRandom<bool>.SplitChance()) {
					AudioManager.instance.Audio1FromString("A_Charge1", Random.Range(0.89f, 1.12f), Volumeee);
				}
				else if (ExtRandom<bool>.SplitChance()) {
					AudioManager.instance.Audio1FromString("A_Charge2", Random.Range(0.89f, 1.12f), Volumeee);
				}
				else {
					AudioManager.instance.Audio1FromString("A_Charge3", Random.Range(0.89f, 1.12f), Volumeee);
				}
				
			}
			
			while (true) {
				// With MaxSpeed 300: OldVel 30 gives 150 plus -20 to 19, and OldVel 100 gives 140
				// plus -20 to 19.
				if (Master.instance.OldVel < MaxSpeed) {
					if (Master.instance.OldVel < 50) {
						Speed = MaxSpeed/2+Random.Range(-20, 20);
					}	
					else {
						Speed = Master.instance.OldVel*1.4f+Random.Range(-20, 20);
					}
				}	
				else {
					Speed = MaxSpeed+Random.Range(-20, 20);
				}
				
				while(true) {
					// Screen x as a fraction of the screen width: 0 at the left edge, 1 at the
					// right. The threshold is drawn again each frame between 0.7 and 0.8.
					Vector2 NAEkranie = Master.instance.Kamera2d.WorldToScreenPoint(trans.position);
					float XnaEkr = NAEkranie.x/Screen.width;
					
					float KiedyStrzelaj = Random.Range(0.7f, 0.8f);
					
					// If the player outpaces an enemy running below half MaxSpeed, the enemy jumps
					// to MaxSpeed plus -20 to 19.
					if (Master.instance.OldVel > Speed) {
						if (Speed < MaxSpeed/2) {
							Speed = MaxSpeed+Random.Range(-20, 20);
						}
					}
					
					if (CheckIfNotStuck()) {
						// An upward impulse of 50 to 59 whenever CheckIfNotStuck reports no
						// progress.
						Rig.AddForce(new Vector2(0, Random.Range(50, 60)), ForceMode2D.Impulse);
						float Volumeee = 100/ObiektyManager.instance.OdlegloscOdP(trans.position);
						Volumeee=Volumeee>1f?1f:Volumeee;
						if (ExtRandom<bool>.SplitChance()) {
							if (ExtRandom<bool>.SplitChance()) {
								AudioManager.instance.Audio1FromString("Jump_1", Random.Range(0.89f, 1.12f), Volumeee);
							}
							else if (ExtRandom<bool>.SplitChance()) {
								AudioManager.instance.Audio1FromString("Jump_2", Random.Range(0.89f, 1.12f), Volumeee);
							}
							else {
								AudioManager.instance.Audio1FromString("Jump_3", Random.Range(0.89f, 1.12f), Volumeee);
							}
						}
						
					}
					
					// Past the threshold the enemy stops facing left and polls every 0.1 s until
					// it is at most 400 right of Kulka. It then attacks once, waits 1 s and breaks
					// out to pick a new speed.
					if (XnaEkr > KiedyStrzelaj) {
						Speed = 0;
						Kierunek = -1;
						
						bool Przerwij = false;
						
						while(!Przerwij) {
							if (trans.position.x <= Kulka.instance.trans.position.x+400) {
								Anim.Play("Atack");
								float Volumeee = 100/ObiektyManager.instance.OdlegloscOdP(trans.position);
								Volumeee=Volumeee>1f?1f:Volumeee;
								if (ExtRandom<bool>.SplitChance()) {
									AudioManager.instance.Audio1FromString("A_Atak1", Random.Range(0.89f, 1.12f), Volumeee);
								}
								else {
									AudioManager.instance.Audio1FromString("A_Atak2", Random.Range(0.89f, 1.12f), Volumeee);
								}
								
								Przerwij = true;
							}
							yield return new WaitForSeconds(0.1f);
						}
						
						yield return new WaitForSeconds(1);
						
						break;
					}
					
					yield return new WaitForEndOfFrame();
				}
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Returns true when the x position has stopped changing while Speed is positive. Each call
	/// compares the x values from the two previous calls, then shifts them along. Integer
	/// Random.Range(3, 4) is always 3, so the fourth unchanged comparison triggers and resets the
	/// count. The count is not reset when the enemy moves again. A frozen enemy keeps counting but
	/// never triggers.
	/// </summary>
	public bool CheckIfNotStuck() {
		bool rezult = false;
		if (Speed > 0) {
			if (LastPozXNew == LastPozXOld) {
				Naliczanie++;
			}
			if (Naliczanie > Random.Range(3,4) && !Zamrozony) {
				Naliczanie = 0;
				
				rezult = true;
			}
			
			LastPozXNew = LastPozXOld;
			LastPozXOld = trans.position.x;
		}
		else {
			Naliczanie = 0;
		}
		return rezult;
	}
	
	int Naliczanie = 0;
	/// <summary>
	/// LastPozXOld is the x from the latest call, and LastPozXNew is the x from the call before it.
	/// </summary>
	float LastPozXOld;
	float LastPozXNew;
	
	/// <summary>
	/// Launch velocity handed to the corpse in SpamujDeth.
	/// </summary>
	Vector3 wektor;
	
	void OnTriggerEnter2D(Collider2D other) {
		
		if (other.gameObject.layer == 11) {
			PozZabijaka = other.gameObject.transform.position;
			
			// Pushes away from WagonLista[2] with y made positive, scaled by 2×OldVel. An away
			// direction of (-0.6, 0.8) with OldVel 100 gives (-120, 160).
			wektor = Kulka.instance.WagonLista[2].transform.position - trans.position;
			wektor = -wektor.normalized;
			Vector2 predkosc = new Vector2(wektor.x * 1f, (Mathf.Abs(wektor.y))) * (Master.instance.OldVel*2f);
			wektor = new Vector3(predkosc.x, predkosc.y, 0);
			
			Zabij();
		}
		else if (other.gameObject.layer == 22) {
			wektor = other.transform.position - trans.position;
			wektor = -wektor.normalized;
			// Same away direction, but y is doubled before scaling by 300: (-0.6, 0.8) becomes
			// (-180, 480).
			Vector2 predkosc = new Vector2(wektor.x, (Mathf.Abs(wektor.y*2))) * 300;
			wektor = new Vector3(predkosc.x, predkosc.y, 0);
			Zabij();
		}
		
		// This test is separate from the chain above. Tag F freezes the enemy instead of killing
		// it.
		if (other.gameObject.layer == 24) {
			
			if (other.gameObject.tag == "F") {
				Zamrozony = true;
			}
			else {
				wektor = other.transform.position - trans.position;
				wektor = -wektor.normalized;
				// Horizontal push is x×350 with a fixed 350 upward, so x -0.6 gives (-210, 350).
				Vector2 predkosc = new Vector2(wektor.x*5, 5) * 70;
				wektor = new Vector3(predkosc.x, predkosc.y, 0);
				Zabij();
			}
		}
		else 
		if (other.gameObject.layer == 19) {
			// PodWoda is set before the kill, and OnEnable clears it when the enemy is reused.
			PodWoda = true;
			Zabij();
		}
		else 
		if (other.gameObject.layer == 30) {
			Master.instance.PartDymKol = Color.black;
			Master.instance.PartSize = 10;
			Master.instance.PartSpeed = 500;
			
			PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartOwca_, transform.position, Quaternion.identity);
			
			Zabij();
		}
		
	}
	
	public void Zabij() {
		// The active check makes a repeated call do nothing once SpamujDeth has despawned the
		// enemy. The rest of this call still runs after that despawn.
		if (gameObject.activeSelf) {
			
			SpamujDeth();
			
			Master.instance.Wrogowie.Remove(trans);
			if (!Zamrozony) {
				// Plays the death clip, or an ice crunch if the enemy was frozen. SKiled must not
				// be empty.
				AudioManager.instance.Audio2S(SKiled[Random.Range(0, SKiled.Length)], Random.Range(0.78f, 1.23f), 1);
			}
			else {
				AudioManager.instance.Audio2S(AudioKontener.instance.IceChrup[Random.Range(0, AudioKontener.instance.IceChrup.Length)], Random.Range(0.78f, 1.23f), 1);
			}
			Master.instance.ZliczanieKombo(trans.position);
			if (ArmiaSkr!=null) {
				ArmiaSkr.Zabity(IdArm);
				// Clearing ArmiaSkr reports the death to the army only once, and lets Usun despawn
				// this instance later.
				ArmiaSkr=null;
			}
		}
	}
	
	/// <summary>
	/// Sets the coin and score reward, despawns this enemy, and spawns RycerzDeth at the same pose
	/// with wektor as its velocity and no spin.
	/// </summary>
	public void SpamujDeth() {
		Master.instance.PodajMonety = IleMamKasy;
		Master.instance.Score(Nagroda, trans.position);


		
		PoolManager.Pools["P"].Despawn(trans);
		
		Transform trup = PoolManager.Pools["P"].Spawn(RycerzDeth, trans.position, trans.rotation);
		
		trup.GetComponent<Rigidbody2D>().angularVelocity = 0;
		
		trup.GetComponent<Rigidbody2D>().velocity = wektor;
	}
	
	/// <summary>
	/// Enemies still tied to an Armia are left alone here.
	/// </summary>
	public void Usun() {
		if (gameObject.activeSelf) {
			if (ArmiaSkr == null) {
				PoolManager.Pools["P"].Despawn(trans);
				
				Master.instance.Wrogowie.Remove(trans);
			}
		}
	}
	
	/// <summary>
	/// Spawns the Nabuj projectile at WluczniaKont. Facing left with the default forces gives
	/// (-100, 280). Trzymak stays hidden until the next OnEnable.
	/// </summary>
	public void Atak() {
		
		Transform Obj = PoolManager.Pools["P"].Spawn(Nabuj, WluczniaKont.position, WluczniaKont.rotation);
		
		float Volumeee = 100/ObiektyManager.instance.OdlegloscOdP(trans.position);
		Volumeee=Volumeee>1f?1f:Volumeee;
		AudioManager.instance.Audio1FromString(DzwiekStrzalu, Random.Range(0.87f, 1.34f), Volumeee);
		
		Obj.GetComponent<Rigidbody2D>().velocity = new Vector2(Kierunek*NabujForceX, NabujForceY);
		
		Trzymak.gameObject.SetActive(false);
		
		if (Dym) {
			Master.instance.PartKol = Color.white;
			Master.instance.PartSize = 50;
			
			PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, WluczniaKont.position, Quaternion.identity);
			
		}
		
	}
	
	public void AtakLucznik() {
		Transform Obj = PoolManager.Pools["P"].Spawn(Nabuj, WluczniaKont.position, WluczniaKont.rotation);
		
		float Volumeee = 100/ObiektyManager.instance.OdlegloscOdP(trans.position);
		Volumeee=Volumeee>1f?1f:Volumeee;
		AudioManager.instance.Audio1FromString(DzwiekStrzalu, Random.Range(0.87f, 1.34f), Volumeee);
		
		// The horizontal throw grows with distance to the player: at distance 400 it is 100 + 200
		// = 300, times Kierunek. The vertical speed is a fixed 280 rather than NabujForceY.
		Obj.GetComponent<Rigidbody2D>().velocity = new Vector2(Kierunek*(NabujForceX + ObiektyManager.instance.OdlegloscOdP(trans.position)/2), 280);
		
		Trzymak.gameObject.SetActive(false);
		
		if (Dym) {
			Master.instance.PartKol = Color.white;
			Master.instance.PartSize = 50;
			
			PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, WluczniaKont.position, Quaternion.identity);
		}
	}
	
	public void Okrzyk() {
		float Volumeee = 100/ObiektyManager.instance.OdlegloscOdP(trans.position);
		Volumeee=Volumeee>1f?1f:Volumeee;
		// ChargeA must not be empty, because Random.Range(0, 0) returns 0 and indexing would
		// throw.
		AudioManager.instance.Audio3FromString(ChargeA[Random.Range(0, ChargeA.Length)], Random.Range(0.89f, 1.12f), Volumeee);
	}
}
