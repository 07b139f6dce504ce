/*
 * Drives a pooled pickup that drifts after the player, keeps itself near the ground, and applies
 * one of several effects when touched by an object on layer 11. OnEnable starts AnimStart, which
 * seeds the horizontal speed from Master.instance.OldVel, keeps the collider off for half a second
 * and then starts Wadadlo. Every 0.2 s Wadadlo re-reads the player's speed and the ground below
 * and sets GoraDol; Update eases SmothX and SmothY toward those targets and FixedUpdate writes
 * them to the Rigidbody2D. While Statyczny is true the pickup applies no velocity of its own. On
 * pickup ZebranyE runs the effect chosen by Rodzaj, then Usun takes the pickup off
 * Master.instance.PowerUpy and despawns it to pool "P".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class PowerUp : MonoBehaviour
{
 
 public Transform trans;
 public float SpeedY;
 public float SpeedX;
 /// <summary>
 /// Vertical direction multiplier for SpeedY. Wadadlo sets it to -1 when the pickup is more than 40
 /// units above the ground, and to 1 when it is below the fallback level or buried. OnEnable does
 /// not reset it, so a reused instance keeps its last value.
 /// </summary>
 public int GoraDol;
 /// <summary>
 /// SmothX and SmothY hold the eased velocity. Vel2 (for X) and Vel1 (for Y) are the SmoothDamp
 /// caches; OnEnable zeroes them.
 /// </summary>
 float SmothX;
 float Vel1;
 float SmothY;
 float Vel2;
 public LayerMask GroundLayer;
 public bool PodZiemia;
 public float PozZiemiY;
 float OdlOdZiemi;
 public ParticleSystem Partikle;
 public Color[] Kolory;
 public GameObject[] Paczki;
 /// <summary>
 /// Setting the kind activates only the Paczki child whose index equals the value, deactivates the
 /// rest, and tints Partikle with Kolory[value]. For example, 2 shows Paczki[2] and uses Kolory[2].
 /// The value must index Kolory; a value outside Paczki leaves every package hidden.
 /// </summary>
 public int Rodzaj
   {
       get { return RodzajT; }
       set {
       		
       		RodzajT=value;
       		
       		for(int i =0;i<Paczki.Length;i++)
       		{
       			if(i==RodzajT)
       			{
       				Paczki[i].SetActive(true);
       			}else{
       			Paczki[i].SetActive(false);
       			
       			}
       		}
       		
       Partikle.startColor=Kolory[value];
       
       
       		
       }
   }
 /// <summary>
 /// Backing field of Rodzaj. Writing it directly skips the package and colour update.
 /// </summary>
 public int RodzajT;
 public bool Statyczny;
 
void OnEnable()
{
	// OnEnable clears this flag, so a caller that wants a static pickup sets it after the object
	// is enabled. AnimStart's first check has already run by then.
	Statyczny=false;
  trans=transform;
  

  Vel1=0;
  Vel2=0;
  	PozZiemiY=Master.instance.PozKoniec.y;
 StartCoroutine(AnimStart());
}



IEnumerator AnimStart()
{
if(!Statyczny)
{
// Above a speed of 100, the eased X starts at twice the speed and eases down toward it; otherwise
// it starts at 100. For example, OldVel -150 gives SmothX 300 and SpeedX 150.
if(Mathf.Abs(Master.instance.OldVel)>100)
{
SmothX=Mathf.Abs(Master.instance.OldVel)*2;
SpeedX=Mathf.Abs(Master.instance.OldVel);
}else
{
SmothX=100;
SpeedX=Mathf.Abs(Master.instance.OldVel);
}
}


			SmothY=0;
			// With the collider off for 0.5 s, the pickup cannot be collected the moment it
			// appears.
			GetComponent<Collider2D>().enabled=false;
			

          


			yield return new WaitForSeconds(0.5f);
			GetComponent<Collider2D>().enabled=true;
			
  StartCoroutine(Wadadlo());
}




  IEnumerator Wadadlo()
{
while(1==1)
{
// The checks run every 0.2 s rather than every frame. The loop has no exit condition of its own.
yield return new WaitForSeconds(0.2f);

  if(Kulka.instance!=null)
   {
    // Replaces the absolute speed from AnimStart with 60% of the player's signed speed.
    SpeedX = Master.instance.OldVel*0.6f;

    // Removed once the player is more than 500 units ahead in x; for example, a player at 1200 and
    // a pickup at 650 triggers it.
    if(Kulka.instance.trans.position.x-500>trans.position.x)
    { 
     
       Usun();

    }
   }
  if(Statyczny==false) 
  {
   
// True when the pickup's centre lies inside a ground collider.
PodZiemia =Physics2D.OverlapPoint(trans.position,GroundLayer);

if(PodZiemia==false)
{

// Looks up to 25000 units straight down for the surface below.
RaycastHit2D Hit = Physics2D.Raycast(trans.position, new Vector3(0,-1,0), 25000, GroundLayer);
 if(Hit.collider!=null)
 {
   OdlOdZiemi = Hit.distance;


	  PozZiemiY=Hit.point.y;


// More than 40 units above the hit means sink. Within 40, nothing here changes GoraDol, so the
// last direction is kept.
if(OdlOdZiemi>40)
    {
	     GoraDol=-1;


    }


 }else if(Hit.collider==null)
 {
// With no ground below, falls back to PozKoniec.y and stays within 40 units of it either way.
// Being 60 above gives -1; being 50 below gives 1.
PozZiemiY=Master.instance.PozKoniec.y;

if((trans.position.y-PozZiemiY)>40)
   {
	GoraDol=-1;
   }

if((trans.position.y-PozZiemiY)<-40)
   {
	GoraDol=1;
   }




 }



}else if(PodZiemia==true)
{
// Only the y difference counts, since x and z match. PozZiemiY still holds the last surface found,
// and being more than 40 from it sends the pickup up.
float Odleglosc=Vector3.Distance(trans.position,new Vector3(trans.position.x,PozZiemiY,trans.position.z));

if(Odleglosc>40){ GoraDol=1;}


}



}


  }
}





void SetupOnGround()
{

}

     /// <summary>
     /// Called when the player outruns the pickup and at the end of ZebranyE. It removes the pickup
     /// from Master's list before returning it to pool P.
     /// </summary>
     void Usun()
    {
     Master.instance.PowerUpy.Remove(this);
     PoolManager.Pools["P"].Despawn(trans);
    }


void Update()
{
if(Statyczny==false)
{
// Y eases over 0.5 s and X over 1 s.
SmothY=Mathf.SmoothDamp(SmothY,SpeedY*GoraDol,ref Vel1,0.5f);
SmothX=Mathf.SmoothDamp(SmothX,SpeedX,ref Vel2,1.0f);
}
}


void FixedUpdate()
{
if(Statyczny==false)
{
// Velocity is overwritten every physics step, replacing whatever the physics engine added since
// the last one.
this.GetComponent<Rigidbody2D>().velocity =new Vector2(SmothX,SmothY);

}

}


void OnTriggerEnter2D(Collider2D other)
{
 if(this.gameObject.activeSelf)
 {
	 // Only objects on layer 11 collect the pickup.
	 if(other.gameObject.layer == 11)
	 {
	 Zebrany();
	 }

  }

}



void Zebrany()
{
// The collider's enabled flag works as a collected latch. Turning it off at once stops a second
// trigger from starting ZebranyE again, and it also blocks collection during AnimStart's 0.5 s
// delay.
if(this.GetComponent<Collider2D>().enabled)
{
			this.GetComponent<Collider2D>().enabled=false;
			StartCoroutine(ZebranyE());
			
}
}



/// <summary>
/// Applies the effect for Rodzaj. Kinds 2 and 5 to 8 wait on an asynchronous prefab load, so the
/// pickup stays in play, uncollectable, until that load finishes.
/// </summary>
IEnumerator ZebranyE()
{

   if(Rodzaj==0)
  {
  	
   ZbieraczMonet.instance.Powieksz(150,10);


  }
 if(Rodzaj==1)
 {
		AudioManager.instance.Audio4FromString("ExploIce",1,1);

		Master.instance.SlowMotion(0.3f, 0.1f, 0.01f, 0.6f);


		// Kind 1 loads BombaFroz synchronously and sets Master's BTime and BSkala just before
		// spawning it. It then spawns the PartDym effect at the same spot.
		Transform BombaFroz = Resources.Load("Prefab/BombaFroz",(typeof(Transform))) as Transform;

		Master.instance.BTime=1.0f;
		 Master.instance.BSkala=600;

		PoolManager.Pools["P"].Spawn(BombaFroz, trans.position, Quaternion.identity);


		PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDym, trans.position, Quaternion.identity);

		

    }




 if(Rodzaj==2)
 {
 // Kinds 2, 6, 7 and 8 replace the player with prefabs Kulka_2 to Kulka_5 respectively. Kind 2
 // does nothing when the current player's RodzajSmoka is already 2; kinds 6 to 8 have no such
 // check.
 if (Master.instance.PlayerSkr.RodzajSmoka != 2) {

			AudioManager.instance.Audio4FromString("ExploIce", 1, 1);

			Camera_T.instance.Shake(0.4f, 6f);

			Master.instance.SlowMotion(0.1f, 0.1f, 0.01f, 0.25f);

			ResourceRequest asyncRes = Resources.LoadAsync("Prefab/Kulka_2", typeof (GameObject));
			yield return asyncRes;
			GameObject Kulka_2Obj = asyncRes.asset as GameObject;



			// Keeps the current player so that its velocity and wagons can still be read after
			// Master and the camera switch to the new object.
			Kulka OldKulka = Kulka.instance;

			GameObject newSmok = Object.Instantiate (Kulka_2Obj, Master.instance.Player.position, Kulka.instance.trans.rotation);

			// Starts at 0.1 scale and tweens to full size over 0.9 s.
			newSmok.transform.localScale = new Vector3(0.1f ,0.1f ,0.1f);

			

			// Global default; later Go tweens without their own ease type also get BackOut.
			Go.defaultEaseType = GoEaseType.BackOut;

			Go.to(newSmok.transform, 0.9f, new GoTweenConfig().scale(new Vector3(1,1,1)));



			Camera_T.instance.target = newSmok.transform;


			Master.instance.Player = newSmok.transform;


			Master.instance.PlayerSkr = newSmok.gameObject.GetComponent<Kulka>();


			Master.instance.PlayerSkr.JestemPoerUp=true;

			// The new velocity is three times the old one, with x made positive; for example,
			// (-40, 10) becomes (120, 30).
			newSmok.GetComponent<Rigidbody2D>().velocity = new Vector3(Mathf.Abs(OldKulka.GetComponent<Rigidbody2D>().velocity.x),OldKulka.GetComponent<Rigidbody2D>().velocity.y)*3;


			Camera_T.instance.AddOfsetX = 0.1f;




			// Each wagon in WagonLista is destroyed first, then the old player itself.
			for (int i = 0; i < OldKulka.WagonLista.Count; i++) {

				GameObject.Destroy(OldKulka.WagonLista[i].gameObject);



			}


			GameObject.Destroy(OldKulka.gameObject);

			AudioManager.instance.Audio4FromString("M_arh1",1,1);

			Camera_T.instance.ZoomInG=20;

		

		}
    }



 if(Rodzaj==3)
 {

// Kind 3 adds one life, capped at StartLife. Life 2 of 3 becomes 3; Life 3 of 3 stays at 3.
if (PlayerManager.instance.Life + 1 <= PlayerManager.instance.StartLife) {
				PlayerManager.instance.Life ++;
			}else
		{
				PlayerManager.instance.Life = PlayerManager.instance.StartLife;

			}

		Kulka.instance.PartHit.startColor = Color.red;
		Kulka.instance.PartHit.Emit(25);
		AudioManager.instance.Audio4FromString("Cymb1",1,1);



    }



  if(Rodzaj==4)
   {


   Master.instance.NalotMeteo();



    }


   if(Rodzaj==5)
  {
		
        // Kind 5 works like kind 1, but loads BombaGold asynchronously and uses the larger BTime
        // 1.2 and BSkala 800.
        ResourceRequest request2 = Resources.LoadAsync("Prefab/BombaGold", typeof(Transform));

		yield return request2;
		
		Transform BombaGold = request2.asset as Transform;

		Master.instance.SlowMotion(0.25f, 0.1f, 0.01f, 0.25f);



		Master.instance.BTime=1.2f;
		 Master.instance.BSkala=800;

		PoolManager.Pools["P"].Spawn(BombaGold, trans.position, Quaternion.identity);


		PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDym, trans.position, Quaternion.identity);

		AudioManager.instance.Audio4FromString("ExploIce",1,1);

    }





  if(Rodzaj==6)
 {

			AudioManager.instance.Audio4FromString("ExploIce", 1, 1);

			Camera_T.instance.Shake(0.4f, 6f);

			Master.instance.SlowMotion(0.1f, 0.1f, 0.01f, 0.25f);

			ResourceRequest asyncRes = Resources.LoadAsync("Prefab/Kulka_3", typeof (GameObject));
			yield return asyncRes;
			GameObject Kulka_3Obj = asyncRes.asset as GameObject;



			Kulka OldKulka = Kulka.instance;

			GameObject newSmok = Object.Instantiate (Kulka_3Obj, Master.instance.Player.position, Kulka.instance.trans.rotation);

			newSmok.transform.localScale = new Vector3(0.1f ,0.1f ,0.1f);

			

			Go.defaultEaseType = GoEaseType.BackOut;

			Go.to(newSmok.transform, 0.9f, new GoTweenConfig().scale(new Vector3(1,1,1)));



			Camera_T.instance.target = newSmok.transform;


			Master.instance.Player = newSmok.transform;


			Master.instance.PlayerSkr = newSmok.gameObject.GetComponent<Kulka>();


			Master.instance.PlayerSkr.JestemPoerUp=true;

			newSmok.GetComponent<Rigidbody2D>().velocity = new Vector3(Mathf.Abs(OldKulka.GetComponent<Rigidbody2D>().velocity.x),OldKulka.GetComponent<Rigidbody2D>().velocity.y)*3;


			Camera_T.instance.AddOfsetX = 0.1f;




			for (int i = 0; i < OldKulka.WagonLista.Count; i++) {

				GameObject.Destroy(OldKulka.WagonLista[i].gameObject);



			}


			GameObject.Destroy(OldKulka.gameObject);

			AudioManager.instance.Audio4FromString("M_arh1",1,1);

			Camera_T.instance.ZoomInG=20;

		
    }

  if(Rodzaj==7)
 {

			AudioManager.instance.Audio4FromString("ExploIce", 1, 1);

			Camera_T.instance.Shake(0.4f, 6f);

			Master.instance.SlowMotion(0.1f, 0.1f, 0.01f, 0.25f);

			ResourceRequest asyncRes = Resources.LoadAsync("Prefab/Kulka_4", typeof (GameObject));
			yield return asyncRes;
			GameObject Kulka_4Obj = asyncRes.asset as GameObject;



			Kulka OldKulka = Kulka.instance;

			GameObject newSmok = Object.Instantiate (Kulka_4Obj, Master.instance.Player.position, Kulka.instance.trans.rotation);

			newSmok.transform.localScale = new Vector3(0.1f ,0.1f ,0.1f);

			

			Go.defaultEaseType = GoEaseType.BackOut;

			Go.to(newSmok.transform, 0.9f, new GoTweenConfig().scale(new Vector3(1,1,1)));



			Camera_T.instance.target = newSmok.transform;


			Master.instance.Player = newSmok.transform;


			Master.instance.PlayerSkr = newSmok.gameObject.GetComponent<Kulka>();


			Master.instance.PlayerSkr.JestemPoerUp=true;

			newSmok.GetComponent<Rigidbody2D>().velocity = new Vector3(Mathf.Abs(OldKulka.GetComponent<Rigidbody2D>().velocity.x),OldKulka.GetComponent<Rigidbody2D>().velocity.y)*3;


			Camera_T.instance.AddOfsetX = 0.1f;




			for (int i = 0; i < OldKulka.WagonLista.Count; i++) {

				GameObject.Destroy(OldKulka.WagonLista[i].gameObject);



			}


			GameObject.Destroy(OldKulka.gameObject);

			AudioManager.instance.Audio4FromString("M_arh1",1,1);

			Camera_T.instance.ZoomInG=20;

		
    }


      if(Rodzaj==8)
 {

			AudioManager.instance.Audio4FromString("ExploIce", 1, 1);

			Camera_T.instance.Shake(0.4f, 6f);

			Master.instance.SlowMotion(0.1f, 0.1f, 0.01f, 0.25f);

			ResourceRequest asyncRes = Resources.LoadAsync("Prefab/Kulka_5", typeof (GameObject));
			yield return asyncRes;
			GameObject Kulka_5Obj = asyncRes.asset as GameObject;



			Kulka OldKulka = Kulka.instance;

			GameObject newSmok = Object.Instantiate (Kulka_5Obj, Master.instance.Player.position, Kulka.instance.trans.rotation);

			newSmok.transform.localScale = new Vector3(0.1f ,0.1f ,0.1f);

			

			Go.defaultEaseType = GoEaseType.BackOut;

			Go.to(newSmok.transform, 0.9f, new GoTweenConfig().scale(new Vector3(1,1,1)));



			Camera_T.instance.target = newSmok.transform;


			Master.instance.Player = newSmok.transform;


			Master.instance.PlayerSkr = newSmok.gameObject.GetComponent<Kulka>();


			Master.instance.PlayerSkr.JestemPoerUp=true;

			newSmok.GetComponent<Rigidbody2D>().velocity = new Vector3(Mathf.Abs(OldKulka.GetComponent<Rigidbody2D>().velocity.x),OldKulka.GetComponent<Rigidbody2D>().velocity.y)*3;


			Camera_T.instance.AddOfsetX = 0.1f;




			for (int i = 0; i < OldKulka.WagonLista.Count; i++) {

				GameObject.Destroy(OldKulka.WagonLista[i].gameObject);



			}


			GameObject.Destroy(OldKulka.gameObject);

			AudioManager.instance.Audio4FromString("M_arh1",1,1);

			Camera_T.instance.ZoomInG=20;

		
    }
  






  // Re-enabled before despawning so that a reused instance is collectable again once AnimStart's
  // delay ends.
  GetComponent<Collider2D>().enabled=true;
Usun();
}

}
