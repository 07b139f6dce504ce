/*
 * Flies a pooled coin to the player and despawns it on arrival. OnSpawned aims it 200 units right
 * of and 100 up from its spawn point, and resets all smoothing state. For the first ten frames it
 * eases toward that aim while the aim's x follows the player. It then dips toward 500 units below
 * its start until the frame count reaches 20, and homes on the player after that, despawning with
 * a sound once within 5 units.
 */
using UnityEngine;
using System.Xml.Serialization;
using PathologicalGames;
public class CoinAnim : MonoBehaviour
{
	
	public Transform trans;
	public bool Dalej; 
	public float SmothDamp;
	public Vector3 TargetPoz1;
	public Vector3 TargetPoz2;
	public Vector3 TargetPoz3;
	public Transform Target;
	public Vector3 StartPoz;
	public float Vel;
	public float Vel1;
	public float Vel2;
	int LiczbaKlatek;
	void Awake(){
	trans = transform;
	}
	public float Speed1 = 5;
	public float Speed2 = 1;
	public float Speed3 =0.4f;
	public float Speed4 = 0.4f;
	void OnSpawned(){
	Target = Master.instance.Player;
	TargetPoz1 = new Vector3 (trans.position.x +200 , trans.position.y + 100 , trans.position.z);
	StartPoz = transform.position;
	trans.position = StartPoz;
	Speed4 =0.1f;
	Speed3 =0.4f;
	Speed2 =0.1f;
	Speed1 = 1;
	Vel2 = 0;
	Vel1 = 0;
	Vel = 0;
	VelVecroe3 = Vector3.zero;
	meta= false;
	
	meta= false;
	Speed1 = 1;
	LiczbaKlatek = 0;
	StartPoz = transform.position;
	}
	Vector3 VelVecroe3 = Vector3.zero;
	public bool meta;
	
	void Update(){
	if(Target != null){
		if(!meta){
		}
		TargetPoz1.x = Mathf.SmoothDamp(TargetPoz1.x,Target.position.x,ref Vel1,Speed4);
		
		trans.position = Vector3.SmoothDamp(trans.position,TargetPoz1,ref VelVecroe3,Speed2);
		// Speed2 is the smoothing time of the position move and itself eases toward Speed1, so the
		// coin tightens its pursuit as Speed1 drops to 0.01.
		Speed2 = Mathf.SmoothDamp(Speed2,Speed1,ref Vel,Speed3);
		// Runs once, on the tenth frame, clearing the carried velocity so the dip starts fresh.
		if(LiczbaKlatek >=10 && !meta){
			meta = true;
			VelVecroe3 = Vector3.zero;
			Speed2 = 0.8f;
			Speed4 = 0.2f;
		}
		LiczbaKlatek++;
		
		if(meta){
			if(LiczbaKlatek < 20){
				
				TargetPoz1 = new Vector3(TargetPoz1.x , StartPoz.y - 500,Target.position.z);
			}
			else{
				TargetPoz1 = Target.position;
				Speed3 = 0.1f;
				Speed4 = 0.01f;
			}
				
			Speed1 = 0.01f;
			
			if((Target.position - trans.position).magnitude < 5){
				PoolManager.Pools["P"].Despawn(trans);
				AudioManager.instance.Audio2FromString(AudioKontener.instance.CoinBlum,1f,1f);
			}
		}
	}
	}
}
