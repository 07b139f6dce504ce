/*
 * Handles health, hits and death for a mounted enemy whose movement lives in the Kon component and
 * whose pooled root is the parent transform. OnEnable resets state each time the object is
 * enabled. OnTriggerEnter2D sorts contacts by layer and tag into damage, a freeze signal, an
 * instant kill or an attack by Kulka. Dostal lowers Life, knocks the mount back through DostalE
 * and keeps the health bar up for a while. At zero life it starts Zabij, or ZabijMegaBoss for a
 * mega boss, and listeners hear of hits, kills and freezes through the three events.
 */
using System;

using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections;

using System.Xml.Serialization;
using PathologicalGames;
public class Car_ : MonoBehaviour
{
	public float Life;
	public bool zabity;
	public bool CanBeFreez;
	public bool FrozenBool;
	public bool Boss;
	public bool MegaBoss;
	public bool WrogNaKonu;
	public int Nagroda = 5;
	public delegate void Kill(bool IsItKill);
	public delegate void MegaBossK(bool IsItKill);
	public delegate void Froz(bool IsItKill);
	public event Kill KillEvent;
	public event MegaBossK MegaBossKill;
	public event Froz Frozen;
	public Kon KonSkr;
	public Prel PrelSkr;
	public float LifeSetup  = 100;
	public Transform PartKont;
	/// <summary>
	/// Number of 0.1 second ticks the health bar stays visible; each surviving hit adds 100, which
	/// is ten seconds.
	/// </summary>
	private int LiczbaDoWylPrel;
	void OnEnable(){
		GetComponent<Collider2D>().enabled=true;
		PrelSkr.gameObject.SetActive(false);
		Life = LifeSetup;
		zabity = false;
		KonSkr.Speed=0;
		FrozenBool = false;
		LiczbaDoWylPrel = 0;
	}
	void OnSpawned(){
		if(Boss){
			Master.instance.IloscBosowNaScenie++;
		}
	}
	
	IEnumerator WPetli(){
	yield return new WaitForSeconds(.1f);
	}
	/// <summary>
	/// A freezable enemy raises Frozen(false) on every hit. Once zabity is set, later hits still
	/// lower Life but start no further knock-back or death.
	/// </summary>
	public void Dostal(Vector3 Poz,float Moc){
		if(CanBeFreez){
			if(Frozen!=null)
			Frozen(false);
			
		}
		if(!zabity){
			StartCoroutine(DostalE(Poz,Moc));
		}
		Life -= Moc;
		
		if(Life <= 0){
			if(!zabity){
			if(!MegaBoss){
			StartCoroutine(Zabij());
			}
			if(MegaBoss){
			StartCoroutine(ZabijMegaBoss());
			}
			
			}
			
		}
		else{
			if(!PrelSkr.gameObject.activeSelf){
				PrelSkr.gameObject.SetActive(true);
			}
			// Only the first hit starts OdliczIWylaczPrel; later hits lengthen the countdown it is
			// already running, so two hits give 200 ticks, or 20 seconds.
			if(LiczbaDoWylPrel == 0){
				LiczbaDoWylPrel+=100;
				StartCoroutine(OdliczIWylaczPrel());
			}
			else{
				LiczbaDoWylPrel+=100;
			}
		PrelSkr.SetLife(Life/LifeSetup);
	
		} 
			// KillEvent(false) fires only for hits that leave the enemy alive; the killing hit
			// raises KillEvent(true) from Zabij.
			if(Life > 0 && KillEvent!=null){
			KillEvent(false);
			}
			
			if(ExtRandom<bool>.SplitChance()){
			}
			
			if(!MegaBoss){
				Master.instance.PartDymKol = Color.white;
				PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo,KonSkr.transform.position,Quaternion.identity);
				AudioManager.instance.Audio3FromString("Exp",Random.Range(0.89f,1.22f),1f);
			}
			else{
				Master.instance.PartDymKol = Color.white;
				PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo,PartKont.transform.position,Quaternion.identity);
				AudioManager.instance.Audio3FromString("Exp",Random.Range(0.89f,1.22f),1f);
			}
			
	}
	/// <summary>
	/// Ticks every 0.1 seconds, showing the bar again if it was hidden while the enemy is alive,
	/// and hides it when the counter reaches zero.
	/// </summary>
	IEnumerator OdliczIWylaczPrel(){
		while(LiczbaDoWylPrel > 0){
		yield return new WaitForSeconds(0.1f);
		if(!PrelSkr.gameObject.activeSelf && !zabity){
				PrelSkr.gameObject.SetActive(true);
			}
		LiczbaDoWylPrel -- ; 
		}
		if(PrelSkr.gameObject.activeSelf){
		PrelSkr.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Awards Nagroda, sets zabity, plays effects and raises KillEvent(true), then waits one frame
	/// before removing the parent from WrogNaKoniu and despawning it. For a boss, the count drops,
	/// and at zero or below the fight ends and a Cpack3 prefab spawns at PartKont.
	/// </summary>
	IEnumerator Zabij(){
		
		Master.instance.Score(Nagroda,transform.position);
		
		zabity = true;
		PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo2,KonSkr.trans.position,Quaternion.identity);
		Camera_T.instance.Shake(0.5f,5.5f);
		AudioManager.instance.Audio3FromString(AudioKontener.instance.ExploKaroca,Random.Range(0.89f,1.22f),1f);
		
		if(KillEvent!=null)
			KillEvent(true);
			
		yield return null;
		
		if(WrogNaKonu){
			Master.instance.WrogNaKoniu.Remove(transform.parent.transform);
		}
		
			PoolManager.Pools["P"].Despawn(transform.parent.transform);
		
		if(Boss){
			
			Master.instance.IleMegaBossow++;
			Master.instance.IloscBosowNaScenie--;
			if(Master.instance.IloscBosowNaScenie <= 0){
				Master.instance.EndBossFight(transform.position);
				if(PartKont!=null){
				Transform CPrefab = Resources.Load("Prefab/Cpack3",typeof(Transform)) as Transform;
				PoolManager.Pools["P"].Spawn(CPrefab,PartKont.transform.position,Quaternion.identity);
				
				}
				
			}
		}
	}
	
	
	/// <summary>
	/// When UgradeItems[1] equals 5, the kill is also counted in IleMegaBosPokNajlMiecz.
	/// MegaBossKill fires at once, and Zabij follows after 1 to 2.5 seconds.
	/// </summary>
	IEnumerator ZabijMegaBoss(){
		zabity = true;
		PrelSkr.gameObject.SetActive(false);
		if(DataCR.instance.UgradeItems[1]==5){
			Master.instance.IleMegaBosPokNajlMiecz++;
		}
		if(MegaBossKill!=null)
		MegaBossKill(true);
		yield return new WaitForSeconds(Random.Range(1f,2.5f));
		StartCoroutine(Zabij());
	}
	
	/// <summary>
	/// Stops the mount, then at frame end turns off the collider and sets the mount's velocity to
	/// twice OldVel plus ten times Moc forward, and its old y plus ten times Moc upward. With
	/// OldVel 100 and Moc 2, x becomes 220. After 0.8 seconds the mount's smoothed speed takes its
	/// current x velocity, so movement resumes from there.
	/// </summary>
	IEnumerator DostalE(Vector3 Poz,float Moc){
		KonSkr.Stop = true;
		yield return new WaitForEndOfFrame();
		GetComponent<Collider2D>().enabled = false;
		KonSkr.Rig.velocity =  new Vector2 (Master.instance.OldVel*2 + Moc*10, KonSkr.Rig.velocity.y  + Moc*10) ; 
		
		yield return new WaitForSeconds(0.8f);
		KonSkr.SpeedSmoth = KonSkr.Rig.velocity.x;
		KonSkr.Stop = false;
		
		GetComponent<Collider2D>().enabled = true;
	}
	
	
	
	/// <summary>
	/// On layer 24, a Player-tagged collider deals damage parsed from its object name, so that name
	/// must be an integer. Tag F only freezes a freezable enemy, and any other tag deals 2. Layer
	/// 22 deals 4 and sends Dostal back to the other object unless it is tagged N or G. Layer 30
	/// kills a non-boss outright, and layer 11 starts Kulka's attack when Kulka is not already
	/// attacking.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.layer == 24 && !KonSkr.Stop)
		{
			if(other.gameObject.tag == "Player"){
				
				Dostal(other.gameObject.transform.position,int.Parse(other.gameObject.name));
			}
			
			else if(other.gameObject.tag != "F")
			{
				Dostal(other.gameObject.transform.position,2f);
			}
			else if(other.gameObject.tag == "F" && CanBeFreez)
			{
				if(Frozen!=null)
				Frozen(true);
				FrozenBool = true;
			}
			
		}
		else if(other.gameObject.layer == 22 && !KonSkr.Stop)
		{
			Dostal(other.gameObject.transform.position,4f);
			if(other.gameObject.activeSelf && other.gameObject.tag != "N" && other.gameObject.tag != "G"){
				other.SendMessage("Dostal");
			}
		}
		else if(other.gameObject.layer == 30 && !zabity && !Boss){
				StartCoroutine(Zabij());
		}
		else if(other.gameObject.layer == 11 && !Kulka.instance.Atak){
			Kulka.instance.AtakF(this);
		}
	}
}
