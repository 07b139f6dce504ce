/*
 * Controls a character that plays Fly or Deth1 depending on whether ground lies within 15 units,
 * tilts itself to the slope beneath it, and is hidden with a black particle burst when touched by
 * layer 30. The NaZiemi setter switches animations and, on the first landing only, plays a cry
 * after 0.25 s. While PodZiemia is true the ground checks stop and any Nurkuj dive state is
 * cleared. The remaining methods play randomized sounds or show a help label for 2 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class Princes : MonoBehaviour {
	public LayerMask LayerGround;
	public Transform trans;
	public Animator Anim;

	/// <summary>
	/// Latch so that the cry plays only on the first landing; nothing in this class clears it.
	/// </summary>
	bool PierwszyRaz;
	public bool NaZiemiT;
	public bool PodZiemia;

	public string[] Cry;
	public string[] Happy;
	public string[] Angry;
	
	float Angle;
	int lastIdDzw;
	int wybrany;

	public bool NaZiemi
	{
		get {return NaZiemiT;}
		set {
			NaZiemiT=value;

			if(NaZiemiT)
			{
		   Anim.Play("Deth1",0);
			if(!PierwszyRaz){
StartCoroutine(Placz(0.25f));

			PierwszyRaz=true;
				}
			
			}else{

			Anim.Play("Fly",0);
			}

		
		}
	}

	IEnumerator Placz(float jakiCZas)
    {
        yield return new WaitForSeconds(jakiCZas);

		
		// Picks one of the first three KsPlacz entries, because the int overload of Random.Range
		// excludes its upper bound of 3.
		AudioManager.instance.Audio3FromString(AudioKontener.instance.KsPlacz[Random.Range(0,3)], 1, 1);

	

    }

	void Start () {
		trans=transform;

		transform.eulerAngles = new Vector3(0,0,0);

		Anim=GetComponent<Animator>();

		Anim.SetBool("Nurkuj",false);

		Anim.Play("Fly",0);

	
	}

	void FixedUpdate()
	{
		if (PodZiemia==false) 
		{


			GroundCheck ();
			

				// A radius of 15 around the centre decides whether the character is grounded.
				// NaZiemi is assigned only when that state flips, so animations restart only on
				// transitions.
				bool Odziemie = Physics2D.OverlapCircle (transform.position, 15, LayerGround);



				if (Odziemie && NaZiemi == false) {
					NaZiemi = true;
				}




				if (!Odziemie && NaZiemi == true) {
					NaZiemi = false;
				}


			

		}else if(PodZiemia==true)
		{
				


			if(Anim.GetBool("Nurkuj")==true)
			{
				Anim.SetBool("Nurkuj",false);
				
				Anim.Play("Fly",0);

			}

		}


	}



    void GroundCheck()
    {
        // Two rays start 3 units to each side and look 20 units down, and the line between their
        // hits gives the slope. Hits at (-3, 0) and (3, 2) give atan2(2, 6), about 18.4 degrees.
        Vector3 Target1 = new Vector3(trans.position.x - 3, trans.position.y, 0);
        Vector3 Target2 = new Vector3(trans.position.x + 3, trans.position.y, 0);
      
        RaycastHit2D ground1 = Physics2D.Raycast(Target1, new Vector3(0, -1, 0), 20, LayerGround);
        RaycastHit2D ground2 = Physics2D.Raycast(Target2, new Vector3(0, -1, 0), 20, LayerGround);

        if (ground1.collider != null && ground2.collider != null)
        {


            Vector3 targetDir = ground2.point - ground1.point;
          	Angle = Mathf.Atan2(targetDir.y,targetDir.x)  * Mathf.Rad2Deg;
		
		}

		// If either ray misses, the previous Angle is applied again.
		trans.eulerAngles= new Vector3(trans.eulerAngles.x,trans.eulerAngles.y,Angle);

    }


void OnTriggerEnter2D(Collider2D other)
{
	// Contact with layer 30 sets Master's particle colour, speed and size before spawning
	// PartOwca_, then hides this object.
	if(other.gameObject.layer == 30)
	 {
		 
			Master.instance.PartDymKol = Color.black;
			Master.instance.PartSpeed = 500;

			Master.instance.PartSize = 10;

			PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartOwca_, transform.position, Quaternion.identity);

			this.gameObject.SetActive(false);
			
	 }

}


    void Cry1()
     {
   // Redraws until the index differs from lastIdDzw. Cry1, Happy1 and Angrry1 share that field, so
   // no pick repeats the previous one across all three.
   do
			{
				wybrany = UnityEngine.Random.Range(0, Cry.Length);
			} while(wybrany == lastIdDzw);
			lastIdDzw = wybrany;

			AudioManager.instance.Audio1FromString(Cry[lastIdDzw], UnityEngine.Random.Range(0.89f, 1.22f), 0.5f);
     }

void Happy1()
     {
        do
			{
				wybrany = UnityEngine.Random.Range(0, Happy.Length);
			} while(wybrany == lastIdDzw);
			lastIdDzw = wybrany;

			AudioManager.instance.Audio1FromString(Happy[lastIdDzw], UnityEngine.Random.Range(0.89f, 1.22f), 0.5f);

    }

void Angrry1()
     {
    
     	 do
			{
				wybrany = UnityEngine.Random.Range(0, Angry.Length);
			} while(wybrany == lastIdDzw);
			lastIdDzw = wybrany;

			AudioManager.instance.Audio1FromString(Angry[lastIdDzw], UnityEngine.Random.Range(0.89f, 1.22f), 0.5f);
			
    }


 void Stuk()
     {
    AudioManager.instance.Audio2FromString("Wood1",Random.Range(0.78f,1.22f),1.0f);
		
    }



  
/// <summary>
/// Shows NapisPrincess at this position; WylNapis hides it again 2 s later.
/// </summary>
void HelpNappis()
{

Master.instance.intManagerSkr.NapisPrincess.gameObject.SetActive(true);
  Master.instance.intManagerSkr.NapisPrincess.TargetVector = new Vector3(transform.position.x,transform.position.y,transform.position.z);
StartCoroutine(WylNapis());
}


IEnumerator WylNapis()
{
		yield return new WaitForSeconds(2f);
		Master.instance.intManagerSkr.NapisPrincess.gameObject.SetActive(false);
}


}
