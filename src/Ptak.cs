/*
 * Drives a pooled flying enemy that hovers between two heights above the ground and, after Run is
 * called, chases across the screen while firing pooled projectiles. Every Update calls
 * CheckGround, which raycasts down, flips GoUp (and with it KierunekY) when the gap leaves the
 * DlugoscMin–DlugoscMax band, and derives speedY and the smoothed SpeedXs. FixedUpdate writes
 * those two speeds to the Rigidbody2D. Run starts two endless coroutines: one retunes speedX from
 * Master.instance.OldVel and the screen position, and the other checks for being inside ground and
 * queues attacks. Zamrozony freezes movement and animation, and Zabij scores and despawns the
 * object.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Ptak : MonoBehaviour
{
	public float MaxSpeed = 300.0f;
	public float Sila = 1.3f;
	public LayerMask GroundLayer;
	public GameObject[] Ice;
	public Transform Wykrywacz;
	
	public Color MojKolor;

	public float DlugoscMin;
	public float DlugoscMax;
	public float Dlugosc;
	public bool GoUpT;
	/// <summary>
	/// Setting GoUp also sets KierunekY to 1 or -1, which CheckGround multiplies into speedY, so
	/// assign GoUp rather than GoUpT to keep the two in step.
	/// </summary>
	public bool GoUp
	{
		get {return GoUpT;}
		set 
		{
			GoUpT = value;
			if(GoUpT)
				KierunekY = 1;
			else
				KierunekY = -1;
		}
	}
	
	public bool ZamrozonyT = false;
	/// <summary>
	/// The setter runs its effects on every assignment, even when the value is unchanged, so
	/// setting true twice spawns the particle and plays the sound twice.
	/// </summary>
	public bool Zamrozony
	{
		get {return ZamrozonyT;}
		set 
		{
			ZamrozonyT = value;

			if(ZamrozonyT)
			{
				Master.instance.PartKol = Color.white;
				Master.instance.PartSize = 40.0f;
				PoolManager.Pools["P"].Spawn (ObiektyManager.instance.PartDSmal, trans.position, Quaternion.identity);

				AudioManager.instance.Audio2FromString("IceFroz", Random.Range(0.89f, 1.22f), 1.0f);

				foreach(GameObject obj in Ice)
					obj.gameObject.SetActive(true);

				AnimPtak.enabled = false;
				AnimLudek.enabled = false;
			}else
				if(!ZamrozonyT)
			{
				foreach(GameObject obj in Ice)
					obj.gameObject.SetActive(false);

				AnimPtak.enabled = true;
				AnimLudek.enabled = true;
			}
		}
	}
	
	public Transform trans;
	
	public float speedX;
	public float SpeedXs;
	public float speedY;
	public int KierunekY;
	
	public AudioClip Deth;
	
	/// <summary>
	/// Runs each time the pooled object is enabled and undoes what Run changed: it unfreezes, shows
	/// the detector again, zeroes horizontal speed and puts hover speed back to 1.
	/// </summary>
	void OnEnable ()
	{
		Zamrozony = false;

		AnimLudek.Play("K_Idle");
		
		Wykrywacz.gameObject.SetActive(true);

		SpeedXs = 0;
		speedX = 0;

		SpedVertic = 1.0f;
		CzyPodZiem = false;
	}

	void Start () 
	{
		trans = transform;
		
		Dlugosc = DlugoscMin;

		// Assigning through the property makes KierunekY start at -1, so the object first
		// descends.
		GoUp = false;

		// Pocisk and Deth are loaded from Resources in Start, which replaces any values set in the
		// Inspector.
		Pocisk = Resources.Load("Prefab/PocikKula", typeof(Transform)) as Transform; 
		Deth = Resources.Load("Audio/ZombSm", typeof(AudioClip)) as AudioClip; 
	}

	void FixedUpdate () 
	{
		// While frozen, velocity is forced to zero on each physics step, but CheckGround still
		// keeps updating SpeedXs and speedY.
		if(!Zamrozony)
			GetComponent<Rigidbody2D>().velocity = new Vector2(SpeedXs, speedY);
		else
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
	}
	
	void Update () 
	{
		CheckGround();
	}

	public float SpedVertic;
	float Vel;

	void Smoth()
	{

	}

	void CheckGround()
	{
		RaycastHit2D hit = Physics2D.Raycast(trans.position, new Vector3(0, -1, 0), 5000.0f, GroundLayer);
		float odl = hit.distance;
		
		// Rising stops once the ground is farther than DlugoscMax, except while CzyPodZiem is set,
		// so an object found inside ground keeps climbing. Both checks need a hit, so with no
		// ground within 5000 units the direction stays as it is.
		if(hit.collider != null && odl > DlugoscMax && GoUp && !CzyPodZiem)
		{
			GoUp = false;
		}
		
		if(hit.collider != null && odl < DlugoscMin && !GoUp)
		{
			GoUp = true;
		}
		
		// Example: with KierunekY 1, SpedVertic 50 and speedX -100, speedY = 1 * (50 + 100/5) =
		// 70, so faster horizontal motion in either direction makes the climb or descent faster.
		speedY = KierunekY * (SpedVertic + (Mathf.Abs(speedX) / 5.0f));

		// SmoothDamp eases SpeedXs toward speedX over about 0.5 s, and Vel carries its rate of
		// change from one frame to the next.
		SpeedXs = Mathf.SmoothDamp(SpeedXs, speedX, ref Vel, 0.5f);
	}
	
	void OnTriggerEnter2D(Collider2D other) 
	{
		// A layer-22 collider always kills. On layer 24 the tag decides: F freezes and any other
		// tag kills.
		if(other.gameObject.layer == 22)
			Zabij();

		if(other.gameObject.layer == 24)
		{
			if(other.gameObject.tag == "F")
			{
				Zamrozony = true;
			}else
				Zabij();
		}
	}
	
	public void Run()
	{
		Wykrywacz.gameObject.SetActive(false);

		// Horizontal speed starts at twice Master.instance.OldVel and hover speed jumps from 1 to
		// 50, so the up-and-down swing becomes much faster.
		speedX = Master.instance.OldVel * 2.0f;
		SpedVertic = 50.0f;
		
		StartCoroutine(CoJakisCzas());

		StartCoroutine(CoIleAtak());
	}
	
	/// <summary>
	/// Every 0.15 s, while Kulka.instance exists, this despawns the object once it is more than 300
	/// units left of the player. It slows to OldVel*(0.5+Rand) past 80% of screen width; otherwise
	/// it uses OldVel*(Sila+Rand). Sila drops by 0.02 per tick even when Kulka.instance is null, so
	/// after 25 ticks the chase factor falls from 1.5 to 1.0.
	/// </summary>
	IEnumerator CoJakisCzas()
	{
		float Rand = Random.Range(-0.52f, 0.54f);
		Sila = 1.5f;
		
		while(true)
		{
			yield return new WaitForSeconds(0.15f);

			if(Kulka.instance != null)
			{
				if(trans.position.x < Master.instance.Player.position.x - 300)
					Usun();

				Vector2 screenPos = Master.instance.Kamera2d.WorldToScreenPoint(trans.position);
				float EkranPoz = screenPos.x / Screen.width;
				
				if(EkranPoz > 0.8f)
					speedX = Master.instance.OldVel * (0.5f + Rand); else
				{
					speedX = Master.instance.OldVel * (Sila + Rand);
					
					if(MaxSpeed < speedX)
					{
						// The cap replaces speedX with MaxSpeed plus the same random offset, so
						// the result can be up to 0.54 above MaxSpeed.
						speedX = MaxSpeed + Rand;
					}
				}
			}
			
			Sila -= 0.02f;
		}
	}
	
	public bool CzyPodZiem;
	
	/// <summary>
	/// Attacks once at the start. After that, every 3 s it sets CzyPodZiem if its position is
	/// inside ground (which forces GoUp), and it attacks again only while Kulka.instance is to its
	/// left.
	/// </summary>
	IEnumerator CoIleAtak()
	{
		StartCoroutine(Atak());

		while(true)
		{
			yield return new WaitForSeconds(3.0f);
			
			CzyPodZiem = Physics2D.OverlapPoint(trans.position, GroundLayer);

			if(CzyPodZiem)
				GoUp = true;
			
			if(Kulka.instance != null)
			{		
				if(Kulka.instance.trans.position.x < trans.position.x)
				{
					StartCoroutine(Atak());
				}
			}
		}
	}
	
	public void Zabij()
	{
		Master.instance.PartDymKol = MojKolor;

		// Volume falls off with distance: 300/distance, capped at 1. For example, 600 units gives
		// 0.5. With float division a zero distance gives infinity, which the cap turns into 1.
		float Volumeee = 300.0f / ObiektyManager.instance.OdlegloscOdP(trans.position);
		Volumeee = (Volumeee > 1) ? 1 : Volumeee;
		// Integer Random.Range(0, 3) picks index 0, 1 or 2 of Criters.
		AudioManager.instance.Audio2FromString(AudioKontener.instance.Criters[ Random.Range(0, 3) ], Random.Range(0.89f, 1.22f), Volumeee);

		if(!Zamrozony)
			AudioManager.instance.Audio3S(Deth, Random.Range(0.89f, 1.22f), 1.0f); else
			AudioManager.instance.Audio2S(AudioKontener.instance.IceChrup[Random.Range(0, AudioKontener.instance.IceChrup.Length)], Random.Range(0.78f, 1.23f), 1.0f);
		
		Master.instance.Score(5, transform.position);
		PoolManager.Pools["P"].Spawn (ObiektyManager.instance.ExploSpalony, transform.position, Quaternion.identity);

		PoolManager.Pools["P"].Spawn(ObiektyManager.instance.RycerzDeth, Lufa.position, Quaternion.identity);

		Master.instance.ZliczanieKombo(trans.position);
		
		// The object goes back to pool P, and OnEnable resets it on its next spawn.
		PoolManager.Pools["P"].Despawn(trans);
	}

	void Usun()
	{
		PoolManager.Pools["P"].Despawn(trans);
	}

	public Animation AnimLudek;
	public Animation AnimPtak;
	public Transform Pocisk;
	public Transform Lufa;
	
	/// <summary>
	/// Half the time this plays a distance-scaled warning sound. It then starts the attack
	/// animation with idle queued after it. After 1 s it fires a pooled Pocisk from Lufa, unless
	/// the object has been frozen by then, with velocity speedX+50 across and 200 up.
	/// </summary>
	IEnumerator Atak()
	{
		float Volumeee = 0.0f;

		if(ExtRandom<bool>.SplitChance())
		{
			Volumeee = 200.0f / ObiektyManager.instance.OdlegloscOdP(trans.position);
			Volumeee = (Volumeee > 1) ? 1 : Volumeee;
			AudioManager.instance.Audio1FromString("K1", Random.Range(0.87f, 1.34f), Volumeee);
		}
		AnimLudek.Play("K_Atak");
		AnimLudek.CrossFadeQueued("K_Idle");
		yield return new WaitForSeconds(1.0f);

		if(!Zamrozony)
		{
			Transform poc = PoolManager.Pools["P"].Spawn (Pocisk, Lufa.position, Lufa.rotation);
			
			Volumeee = 200.0f / ObiektyManager.instance.OdlegloscOdP(trans.position);
			Volumeee = (Volumeee > 1) ? 1 : Volumeee;
			AudioManager.instance.Audio1FromString("Missle", Random.Range(0.87f, 1.14f), Volumeee);

			poc.GetComponent<Rigidbody2D>().velocity = new Vector2(speedX + 50, 200);
		}
	}
}
