/*
 * Moves a pooled unit along x: it stays still until the player is within OdlOdKtorejWidzi, then
 * drives forward, keeps to a band of the screen and periodically makes ArmiaSkr attack. OnEnable
 * resets all state and starts the 0.1-second check loop CoJakisCzas. Update rights the body when
 * it flips and smooths Speed into SpeedSmoth, which FixedUpdate applies as horizontal velocity.
 * Damage from layer 22 triggers, or being passed through by Kulka underground, ends in Explo and
 * then Zabij, which score and despawn the parent. Usun despawns it without reward once it leaves
 * the play range.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class StatekCar : MonoBehaviour
{
    /// <summary>
    /// Angular velocity added or removed per frame while the body is upside down or recovering.
    /// </summary>
    public float Force = 100;

    public Rigidbody2D Rig;
    public Transform trans;
    public bool Popraw;
	public int Nagroda = 10;
	/// <summary>
	/// Frames of counter-rotation left after a flip; set to 5 when the flip is first detected.
	/// </summary>
	private int liczba = 10;
	private Transform Skrawki;
	private Transform SkrawkiP;
	private Transform SkrawkiK;
	public bool Zabity;

	public Armia ArmiaSkr;
	public float Speed;
	public float SpeedSmoth;
	/// <summary>
	/// SmoothDamp's velocity state for SpeedSmoth; reset on enable so reuse starts from rest.
	/// </summary>
	private float Vel2;
	public bool Start;
	public float SetMaxSpeed = 200;
	/// <summary>
	/// Current top speed; decays by 1.5 per tick down to 50 and is restored from SetMaxSpeed on
	/// enable.
	/// </summary>
	public float MaxSpeed = 200;
	public float OdlOdKtorejWidzi = 50;
	/// <summary>
	/// Set while an Atakuj coroutine is waiting, so only one attack is pending at a time.
	/// </summary>
	private bool WAtaku;
	private int Life = 20;
	/// <summary>
	/// True for 0.8 s after a hit; Dostal ignores further damage during that window.
	/// </summary>
	private bool Dostalem;

    void Awake()
    {
        trans = transform;
        Rig = GetComponent<Rigidbody2D>();
    }

	void OnEnable(){
		Life = 20;
		Dostalem = false;
		Zabity = false;
		Speed = 0;
		Vel2 = 0;
		SpeedSmoth = 0;
		Start = false;
		MaxSpeed = SetMaxSpeed;
		WAtaku = false;
		// Unity stops a component's coroutines when its object is disabled, so the loop is started
		// again on each enable.
		StartCoroutine(CoJakisCzas());
	}

    void FixedUpdate()
    {
		// Only x is overridden; y keeps whatever gravity and impulses produced.
		Rig.velocity = new Vector2(SpeedSmoth, Rig.velocity.y);
    }

	void Update(){
		
		// A positive dot of up with world down means the body is tilted more than 90 degrees. It
		// is spun by -Force every frame, and on the first such frame it gets one upward impulse of
		// 100 and five recovery frames.
		if (Vector3.Dot(transform.up, Vector3.down) > 0){
			Rig.angularVelocity -= 1 * Force;
			if (!Popraw){
				Popraw = true;
				Rig.AddForce(new Vector2(0, 100), ForceMode2D.Impulse);
				liczba = 5;
			}
		}

		// Back upright after a flip: for liczba frames the spin is pushed the other way and damped
		// to 30%, and on the last frame cut to a further 10% so it settles.
		if (Vector3.Dot(transform.up, Vector3.down) < 0 && Popraw && liczba > 0){
			Rig.angularVelocity -= -1 * Force;
			Rig.angularVelocity = Rig.angularVelocity * 0.3f;
			liczba --;
			if (liczba == 0){
				Popraw = false;
				Rig.angularVelocity = Rig.angularVelocity * 0.1f;
			}
		}
		// Speed changes are eased over about 0.2 s instead of jumping, for example from 0 to 200
		// when the unit starts.
		SpeedSmoth = Mathf.SmoothDamp(SpeedSmoth, Speed, ref Vel2, 0.2f);
	}

	IEnumerator CoJakisCzas() {
		yield return null;
		while (true){
			yield return new WaitForSeconds(0.1f);
			if (Master.instance.Player != null){
				// Removed when it is more than 300 units behind the player or within 100 of
				// PozKoniec.x.
				if ( trans.position.x < Master.instance.Player.position.x - 300 ){
					Usun();
				}
				if ( trans.position.x > Master.instance.PozKoniec.x - 100 ){
					Usun();
				}
			}

			if (Master.instance.Player != null){
				// Start is set only once per enable. MaxSpeed then falls 1.5 per 0.1 s tick, so
				// 200 reaches the floor of 50 after 100 ticks, about 10 seconds.
				if (trans.position.x < Master.instance.Player.position.x + OdlOdKtorejWidzi && !Start){
					Start = true;
					Speed = MaxSpeed;
					if (!WAtaku){
						StartCoroutine(Atakuj());
					}
				}
				if (Start && MaxSpeed > 50 && Speed > 0 ){
					MaxSpeed = MaxSpeed - 1.5f;
				}
			}

			if (Start){
				// Screen position as a fraction of width: it stops past 0.8 and resumes at
				// MaxSpeed below 0.5. Between those values the speed is left unchanged, and
				// between 0.3 and 0.8 an attack is queued if none is pending.
				Vector2 Poz = Master.instance.Kamera2d.WorldToScreenPoint(trans.position);
				float x = Poz.x/Screen.width;
				if (x > 0.8f && Speed != 0){
					Speed = 0;
				}
				if (x < 0.5f){
					Speed = MaxSpeed;
				}
				if (x > 0.3f && x < 0.8f && !WAtaku){
					StartCoroutine(Atakuj());
				}
			}
		}
	}

	IEnumerator Atakuj() {
		WAtaku = true;
		// Waits 2.5 to 4.5 s before the attack, and clears WAtaku before the optional shout.
		yield return new WaitForSeconds(UnityEngine.Random.Range(2.5f, 4.5f));
		ArmiaSkr.Atak();
		WAtaku = false;
		if (ExtRandom<bool>.Chance(30, 70)){
			ArmiaSkr.Okrzyk();
		}
	}

	void OnTriggerExit2D(Collider2D other){
		// Leaving a layer 1 collider that is not tagged G while Kulka.PodZiemiaOld is set starts
		// Przewiercony along Kulka's normalized velocity. Zabity keeps this from starting twice.
		if (other.gameObject.layer == 1 && other.gameObject.tag != "G" && Kulka.instance.PodZiemiaOld){
			if (Zabity == false){
				Vector3 Dir = new Vector3(Kulka.instance.GetComponent<Rigidbody2D>().velocity.x, Kulka.instance.GetComponent<Rigidbody2D>().velocity.y, 0);
				Dir = Dir.normalized;
				StartCoroutine(Przewiercony(Dir));
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		// Layer 22 deals 4 damage. Tags N and G destroy at once unless that damage already did,
		// and G also spawns Cpack2.
		if (other.gameObject.layer == 22){
			Dostal(other.gameObject.transform.position, 4);
			if (other.gameObject.tag == "N" && Life > 0){
				Explo();
				Zabij();
			}
			else if (other.gameObject.tag == "G"){
				Transform Cpak = Resources.Load("Prefab/Cpack2", typeof(Transform)) as Transform;
				PoolManager.Pools["P"].Spawn(Cpak, transform.position, Quaternion.identity);
				if (Life > 0){
					Explo();
					Zabij();
				}
			}
		}
	}

	/// <summary>
	/// Ignored while Dostalem is set. Life starts at 20, so with Moc 4 the fifth accepted hit takes
	/// it to 0 and runs Explo and Zabij before the hit effects spawn.
	/// </summary>
	void Dostal(Vector3 Poz, int Moc){
		if (!Dostalem){
			StartCoroutine(DostalE(Poz, Moc));
			Life -= Moc;
			if (Life <= 0){
				Explo();
				Zabij();
			}
			Master.instance.PartDymKol = Color.white;
			PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo, transform.position, Quaternion.identity);
			AudioManager.instance.Audio3FromString("Exp", UnityEngine.Random.Range(0.89f, 1.22f), 1);
		}
	}

	IEnumerator DostalE(Vector3 Poz, int Moc) {
		Dostalem = true;
		yield return new WaitForEndOfFrame();
		// Knockback is applied after the frame ends. With Moc 4, x becomes OldVel*2 + 8 and y
		// gains 40.
		Rig.velocity = new Vector2( Master.instance.OldVel*2 + Moc*2, Rig.velocity.y + Moc*10);
		yield return new WaitForSeconds(0.8f);
		Dostalem = false;
	}

	IEnumerator Przewiercony(Vector3 kierunek){
		AudioManager.instance.Audio3FromString("explo2", UnityEngine.Random.Range(0.89f, 1.22f), 1);
		Zabity = true;
		Vector2 NewDir = new Vector2(kierunek.x, kierunek.y);
		// The impulse is scaled by mass, so velocity changes by 200 along the direction whatever
		// the body's mass.
		GetComponent<Rigidbody2D>().AddForce(NewDir*(200*GetComponent<Rigidbody2D>().mass), ForceMode2D.Impulse);
		yield return new WaitForSeconds(0.1f);
		Explo();
		Zabij();
	}

	/// <summary>
	/// Awards Nagroda and counts the destruction, then shakes the camera. PartDymKol is red only
	/// around the smoke spawn and is restored to white right after. Three debris prefabs spawn at x
	/// offsets 0, -40 and +60 with random velocities and spin, then a yellow burst of size 220
	/// follows and IleStatkow is incremented.
	/// </summary>
	void Explo(){
		Skrawki = Resources.Load("Prefab/CZ_Ludka", typeof(Transform)) as Transform;
		SkrawkiP = Resources.Load("Prefab/CZ_LudkaP", typeof(Transform)) as Transform;
		SkrawkiK = Resources.Load("Prefab/CZ_LudkaK", typeof(Transform)) as Transform;
		Master.instance.ZliczanieDestuction(transform.position);
		Master.instance.Score(Nagroda, transform.position);
		Camera_T.instance.Shake(0.5f, 5.5f);
		Master.instance.PartDymKol = new Color(0.8f, 0.2f, 0.2f, 1);
		PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo, transform.position, Quaternion.identity);
		Master.instance.PartDymKol = Color.white;
		Transform skr = PoolManager.Pools["P"].Spawn(Skrawki, transform.position, Quaternion.identity);
		skr.GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(-10, 200), UnityEngine.Random.Range(500, 600));
		skr.GetComponent<Rigidbody2D>().angularVelocity = UnityEngine.Random.Range(-300, 300);

		Transform skrP = PoolManager.Pools["P"].Spawn(SkrawkiP, new Vector3(transform.position.x - 40, transform.position.y, transform.position.z), Quaternion.identity);
		skrP.GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(0, 200));
		skrP.GetComponent<Rigidbody2D>().angularVelocity = UnityEngine.Random.Range(-300, 300);
	
		Transform skrK = PoolManager.Pools["P"].Spawn(SkrawkiK, new Vector3(transform.position.x + 60, transform.position.y, transform.position.z), Quaternion.identity);
		skrK.GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(-10, 50), UnityEngine.Random.Range(0, 200));
		skrK.GetComponent<Rigidbody2D>().angularVelocity = UnityEngine.Random.Range(-300, 300);

		Master.instance.PartKol = Color.yellow;
		Master.instance.PartSize = 220;
		PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, transform.position, Quaternion.identity);
		Master.instance.IleStatkow ++;
	}
	void Zabij(){
		// The component sits on a child, so the parent transform is despawned and taken out of
		// Master.Wozy, and ArmiaSkr is told of the kill.
		PoolManager.Pools["P"].Despawn(transform.parent.transform);
		ArmiaSkr.Zabita();
		Master.instance.Wozy.Remove(transform.parent.transform);
	}

	void Usun(){
		// Leaving range clears the soldiers and despawns the parent, with no score, effects or
		// Zabita call.
		ArmiaSkr.UsuwajZolnierzy();
		PoolManager.Pools["P"].Despawn(transform.parent.transform);
	}
}
