/*
 * Follows the player with a smoothed orthographic camera whose zoom and on-screen placement of the
 * target depend on the player's state and speed. FixedUpdate picks a zoom offset and a viewport
 * anchor from ground distance, speed and flags, smooth-damps them, then moves the rig so the
 * target sits at that anchor, while a second camera's depth follows the zoom. Shake and Hit tween
 * the camera's local position and set it back to zero when done. ResetCam restores tuning values,
 * and Awake publishes the static instance.
 */
using UnityEngine;

public class Camera_T : MonoBehaviour {
	
	public static Camera_T instance;

	public Transform target;
	Transform trans;
	public float Offset; 
	public float OffsetY; 
	float Skala;
	float SkalaY;
	float Vel;
	float VelY;
	public float OffsetX; 
	float VelKamX;
	float VelX;
	public float VelDamp;
	float VelD;
	public Vector2 PozNaEkranie;
	public Camera Kam;
	public Camera Kam2;
	public bool wycentruj;
	public bool wycentrujKAm;
	public LayerMask LayerCelWidzi;
	public float ZoomInG;
	Vector3 delta;

	public bool Wwodzie;
	public float AddOfsetX;

	public float SpeedXOffset = 1.5f;
	public float SpeedZoomSet = 0.5f;
	public float SpeedZoom = 0.9f;

	GoTween TwenShake;
	GoTween TweenHit;

	void Awake () {
		instance = this;
	}

	public void ResetCam(){
		wycentruj = false;
		wycentrujKAm = false;
		ZoomInG = 0f;
		SpeedXOffset = 0.8f;
		instance.SpeedZoom = 0.5f;
		
		Skala = Kam.orthographicSize;
		delta = new Vector3(0f,0f,0f);
		Offset = 180f;
		OffsetY = 0.5f;
		SkalaY = 0.5f;
		
		OffsetX = 0.1f;
		VelKamX = 0.2f;
		Velpcity = Vector3.zero;
		VelDamp = SetdampTime;
		VelD = 0f;
		Wwodzie = false;
		AddOfsetX = 0f;
	}
	
	void Start () {
		trans = transform;
		target = Master.instance.Player;
		
		Skala = Kam.orthographicSize;
		Offset = 180f;
		OffsetY = 0.5f;
		SkalaY = 0.5f;
		
		OffsetX = 0.1f;
		VelKamX = 0.2f;
	}

	void Update () {
		// Holding A sets AddOfsetX to 0.1; within this file only ResetCam clears it.
		if(Input.GetKey(KeyCode.A)){
			instance.AddOfsetX = 0.1f;
		}
	}

	public void Shake (float time, float ForceShake) {
		if(TwenShake != null){
			TwenShake.destroy();
		}
		Go.removeTween(TwenShake);
		
		Go.defaultEaseType = GoEaseType.QuadOut;
		TwenShake = Go.to(Kam.transform, time, new GoTweenConfig().shake(new Vector3(ForceShake, ForceShake, 0), GoShakeType.Position, 1, true).onComplete(c =>
		{  
			NaKoniec();
		})); 
	}

	public void Hit (float time, float X, float Y) {
		if(TweenHit != null){
			TweenHit.destroy();
		}
		Go.removeTween(TweenHit);

		// A hit cancels any running shake so the two tweens never move the camera together.
		if(TwenShake != null){
			TwenShake.destroy();
		}
		Go.removeTween(TwenShake);
		
		Go.defaultEaseType = GoEaseType.BackIn;
		TweenHit = Go.to(Kam.transform, time, new GoTweenConfig().localPosition(new Vector3(X, Y, 0), true).onComplete(c =>
		{  
			NaKoniec();
		})); 
	}

	void NaKoniec(){
		Kam.transform.localPosition = new Vector3(0f,0f,0f);
	}

	public float SetdampTime = 0.25f;
	public float DampTimeY = 1f;
	public float dampTime = 0.5f;
	
	Vector3 Velpcity = Vector3.zero;

	public float AddY;

	void FixedUpdate()
	{
		if(target != null && Master.instance.PlayerSkr != null){

			// Above speed 270 the follow damp drops to 0.2 so the camera keeps up with fast
			// motion.
			if(Kulka.instance.GetComponent<Rigidbody2D>().velocity.magnitude > 270){
				dampTime = 0.2f;
			}else{
				dampTime = SetdampTime;
			}

			float OffsetAdd = 0f;
			AddY = 0f;
			
			Vector3 twzDir = target.transform.TransformDirection(new Vector3(0, -1, 0));

			// Casts along the target's local down direction to measure the distance to anything on
			// LayerCelWidzi, up to 5000 units.
			RaycastHit2D hit = Physics2D.Raycast(target.position-new Vector3(0f, 0f, 0f),  new Vector2(twzDir.x, twzDir.y), 5000f, LayerCelWidzi);
			if(Master.instance.PlayerSkr.underGround == false && Master.instance.PlayerSkr.NaZiemi == false && Wwodzie == false){
				if(hit.collider != null){ 
					float Dis = hit.distance;
					// Airborne zoom grows with height: a hit 120 units below gives 170, 200 to 400
					// gives 200, above 400 gives 280, and exactly 200 or 400 stays at 80.
					if(Dis<200){
						OffsetAdd = 50f + Dis;
						if(Kulka.instance != null){
							if(Kulka.instance.GetComponent<Rigidbody2D>().velocity.y > 0){
								AddY = 0.45f;
							}else{
								AddY = 0f;
							}
						}
					}else{
						OffsetAdd = 80f;
						if(Dis > 200 && Dis <400){
							OffsetAdd = 200f;
							if(Kulka.instance != null){
								if(Kulka.instance.GetComponent<Rigidbody2D>().velocity.y > 0){
									AddY = 0.85f;
								}else{
									AddY = 0.2f;
								}
							}
						}else if(Dis > 400){
							AddY = 0.35f;
							OffsetAdd = 280f;
						}
					}
				}
			}else{
				AddY = 0f;
				// Reached when underground, grounded or in water; without ground contact, TimeG
				// below 100 keeps the tighter 80 zoom and lowers the anchor.
				if(Master.instance.PlayerSkr.NaZiemi == false){
					if(Master.instance.PlayerSkr.TimeG < 100){
						OffsetAdd = 80f;
						AddY = -0.15f;
					}else{
						OffsetAdd = 200f;
						AddY = 0f;
					}
	 			}else if(Master.instance.PlayerSkr.NaZiemi == true && Master.instance.PlayerSkr.underGround == false){
					// On the ground the smoothed vertical anchor is capped at 0.4 at once rather
					// than damped down.
					if(SkalaY > 0.4f){
						SkalaY = 0.4f;
					}
					AddY = 0f;
					OffsetAdd = 80f;
				}
			}

			if(Wwodzie == true){
				AddY = -0.35f;
			}
			
			Rigidbody2D KulRig = Master.instance.Player.GetComponent<Rigidbody2D>();
			float AddOffsetS = 0f;
			float speed = KulRig.velocity.magnitude;
			// Above speed 60 the zoom widens by 40 plus a tenth of the speed, so speed 200 adds
			// 60.
			if(speed > 60f){
				AddOffsetS = 40f + speed/10;
			}else{
				AddOffsetS = 0;
			}

			// The horizontal anchor shrinks as speed rises: 0.25 below 30, 0.2 up to 150, 0.1 up
			// to 300, then 0.05, with AddOfsetX added in every band except the slowest.
			if(speed >= 150 && speed <300){
				OffsetX =0.1f + AddOfsetX;
			}else if(speed >= 300){
				OffsetX =0.05f + AddOfsetX;
			}else if(speed < 30){
				OffsetX =0.25f;
			}else if(speed >= 30 && speed <150){
				OffsetX =0.2f + AddOfsetX;
			}
			
			if(wycentruj || wycentrujKAm){
				OffsetX = 0.4f;
				AddY = 0.15f;
				Offset = 150f + ZoomInG;
				Vector3 PosVPort = Kam.WorldToViewportPoint(target.position);
				if(PosVPort.y > 0.6f || PosVPort.y < 0.3f){
					OffsetAdd = 100f;
				}
			}
			
			// For example, on the ground at speed 100 this gives 20 + 80 + 50 + ZoomInG, which is
			// 150 when ZoomInG is zero.
			Offset = 20f + OffsetAdd + AddOffsetS + ZoomInG;
			
			if(Master.instance.PlayerSkr.underGround == true){
				OffsetY = 0.35f + AddY;
			}else{
				OffsetY = 0.55f + AddY;
			}
			
			SkalaY= Mathf.SmoothDamp(SkalaY, OffsetY, ref VelY, DampTimeY);
			
			VelKamX = Mathf.SmoothDamp(VelKamX, OffsetX, ref VelX, SpeedXOffset);
			
			Vector3 p = Kam.WorldToViewportPoint (target.position);
			// Delta is the world shift that would put the target at viewport point (VelKamX,
			// SkalaY), so adding it to the rig position places the target on that anchor.
			delta = target.position - Kam.ViewportToWorldPoint (new Vector3 (VelKamX, SkalaY, p.z));
			Vector3 targetPosition = transform.position + delta;


			// The damp time itself eases toward dampTime over 1.5 seconds, so crossing speed 270
			// does not make the follow jump.
			VelDamp = Mathf.SmoothDamp(VelDamp, dampTime, ref VelD, 1.5f);
			trans.position = Vector3.SmoothDamp(trans.position, targetPosition, ref Velpcity, VelDamp);
		}

		if(target != null ){
			Skala = Mathf.SmoothDamp(Skala, Offset, ref Vel, SpeedZoom);
			// The second camera's z tracks the zoom: a size of 150 puts it at -110.
			Kam2.transform.localPosition = new Vector3(0 , 0, 40-Skala);
			Kam.orthographicSize = Skala;
		}
	}
}
