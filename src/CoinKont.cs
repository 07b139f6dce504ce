/*
 * Counts the coins under this object and rewards a perfect jump once all of them have been
 * collected.
 */
using UnityEngine;
using PathologicalGames;
public class CoinKont : MonoBehaviour {

	public int IleT;
	/// <summary>
	/// Writing zero or less runs Perfekt. Each Odejmij lowers the count by one, and a container
	/// with no children triggers the bonus already in Start.
	/// </summary>
	public int Ile{
		set{
			IleT = value;
			if(IleT <= 0){
				Perfekt();
			}
			
		}
		get{
			return IleT;
		}
	
	
	}
	void Start(){
		Ile = transform.childCount;
	}
	/// <summary>
	/// Records the jump position, adds 5 score, and spawns the JumpBonus text in the GUI pool,
	/// growing it from scale 1 to 2 over 0.9 seconds.
	/// </summary>
	void Perfekt(){
			Transform CPrefab = Resources.Load("Prefab/JumpBonus",typeof(Transform)) as Transform;
			Master.instance.PozSuperJump = transform.position;
			Master.instance.Score(5,Kulka.instance.trans.position);
			Transform CText = PoolManager.Pools["GUI"].Spawn(CPrefab,new Vector3(0,-5000,0),Quaternion.identity);
					Master.instance.IlePrefectJump++;
				
				CText.localScale = new Vector3(1,1,1);
				AudioManager.instance.Audio4FromString("chlipOut",1f,1f);
				Go.defaultEaseType = GoEaseType.BackIn;
				Go.to(CText,0.9f,new GoTweenConfig().scale(new Vector3(2,2,2)));
	}
	
	public void Odejmij(){
	Ile--;
	}
}
