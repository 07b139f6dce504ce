/*
 * Projectile that moves at a fixed SpeedX and spins at SpeedRot every physics step, while y stays
 * under physics. Its first collision with layer 8 after each enable spawns a white burst, plays a
 * sound and shakes the camera.
 */
using UnityEngine;
using PathologicalGames;

public class StonePocisk : MonoBehaviour
{
	public Rigidbody2D Rig;
	public float SpeedX;
	public float SpeedRot;
	
	void Start(){
		Rig = GetComponent<Rigidbody2D>();
	}

	public bool PierwszaKol;

	void OnEnable(){
		PierwszaKol = false;
	}

	void FixedUpdate(){
		Rig.velocity = new Vector2(SpeedX, Rig.velocity.y);
		Rig.angularVelocity = SpeedRot;
	}

	void OnCollisionEnter2D(Collision2D other){
		if (!PierwszaKol){
			if (other.gameObject.layer == 8){
				PierwszaKol = true;
				Master.instance.PartKol = Color.white;
				Master.instance.PartSize = 20;
				Master.instance.PartSpeed = 2000;
				PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, transform.position, Quaternion.identity);
				AudioManager.instance.Audio2FromString("GodzillS", UnityEngine.Random.Range(0.89f, 1.22f), 1);
				Camera_T.instance.Shake(0.5f, 5.5f);
			}
		}
	}
}
