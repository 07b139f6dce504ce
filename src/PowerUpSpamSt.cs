/*
 * Spawns a static pickup at this object's position one frame after Start, for kinds 0 and 3 only.
 * It does so only when the matching upgrade level in DataCR.instance.UgradeItems (index 4 for kind
 * 0, index 3 for kind 3) is above zero and ExtRandom<bool>.Chance with level times 10 passes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class PowerUpSpamSt : MonoBehaviour {
	public int Rodzaj;
	// Use this for initialization
	IEnumerator Start () {

		yield return null;
	
if(Rodzaj==0)
{
if(DataCR.instance.UgradeItems[4]>0)
{



if(ExtRandom<bool>.Chance(DataCR.instance.UgradeItems[4]*10, 90))
{
Transform Bonus = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.Bonusss, this.transform.position, Quaternion.identity);

		
		PowerUp PoweUp = Bonus.gameObject.GetComponent<PowerUp>();

		Master.instance.PowerUpy.Add(PoweUp);
	   // Set after spawning because PowerUp.OnEnable resets Statyczny to false.
	   PoweUp.Statyczny=true;
		PoweUp.Rodzaj=Rodzaj;

}

}


}




 if(Rodzaj==3)
{
if(DataCR.instance.UgradeItems[3]>0)
{

if(ExtRandom<bool>.Chance(DataCR.instance.UgradeItems[3]*10, 90))
{
Transform Bonus = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.Bonusss, this.transform.position, Quaternion.identity);

		
		PowerUp PoweUp = Bonus.gameObject.GetComponent<PowerUp>();

		Master.instance.PowerUpy.Add(PoweUp);
		PoweUp.Statyczny=true;
		PoweUp.Rodzaj=Rodzaj;

}


}

}

	}
	

}
