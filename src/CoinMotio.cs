/*
 * Flies a pooled coin from its spawn point to where the player appears in the GUI camera's space,
 * then credits NagrodaPrzek to CoinCollected and despawns it to the "GUI" pool. OnSpawned resets
 * the easing state that LateUpdate advances each frame.
 */
using UnityEngine;
using PathologicalGames;

public class CoinMotio : MonoBehaviour {

	public Transform trans;
	public Camera worldCamera;
	public Camera guiCamera;

	public int PrzekazKase;

	public float skala0;
	public float skala1;
	public float skala2;

	public float Odl;
	
	float y;
	float vel;
	float x;
	float vel2;
	float temX;
	float TimeN;

	public int NagrodaPrzek;
	
	// Use this for initialization
	void Start () 
	{
		worldCamera = Master.instance.Kamera2d;
		guiCamera = Master.instance.KameraGui;
		trans = transform;
	}

	void OnSpawned()
	{
		NagrodaPrzek = Master.instance.NagrPrzek;
		transform.localScale = new Vector3(1, 1, 1);

		skala0 = 0;
		skala1 = 0f;
		skala2 = 0.4f;
		TimeN = 0; 

		y = transform.position.y;
		x = transform.position.x;
		temX = transform.position.x;
		
		skala1 = 0f;
		Odl = 10000;

		// LateUpdate reads Player.position every frame, so a coin spawned while there is no player
		// is returned to the pool at once.
		if(Master.instance.Player == null)
			PoolManager.Pools["GUI"].Despawn(transform);

	}
	void OnDespawned()
	{
	}

	void LateUpdate () 
	{
		// skala0 is the x Lerp factor, which Mathf.Lerp clamps at 1, so x reaches the target after
		// 0.5 s. skala2, the SmoothDamp time, shrinks from 0.4 to about 0.004 in 0.4 s, which
		// tightens the follow.
		skala0 += 2  * Time.deltaTime;
		if(skala1 > 0)
			skala1 -= 2  * Time.deltaTime;
		if(skala2 > 0.004f)
		skala2 -= 1  * Time.deltaTime;

		TimeN += 70 * Time.deltaTime;

		Vector3 myScreenpoint = worldCamera.WorldToViewportPoint(Master.instance.Player.position);
		myScreenpoint = guiCamera.ViewportToWorldPoint(myScreenpoint);

		temX = Mathf.Lerp(trans.position.x, myScreenpoint.x, skala0);

		y = Mathf.SmoothDamp(y, myScreenpoint.y + skala1, ref vel, skala2);
		x = Mathf.SmoothDamp(x, temX, ref vel2, skala2);

		// The blend rate (4 + TimeN) * deltaTime grows by 70 per second. At 60 fps after 0.5 s it
		// is 39/60, about 0.65.
		trans.position = Vector3.Lerp(trans.position, new Vector3(x, y, 0), (4 + TimeN)* Time.deltaTime);
		Odl = Vector2.Distance(trans.position, myScreenpoint);

		if(Odl < 1)
		{
			if(Master.instance.PiczCoin < 1.2f )
				Master.instance.PiczCoin += 0.1f;
			else
				Master.instance.PiczCoin = 0.7f;

			AudioManager.instance.Audio1FromString(AudioKontener.instance.CoinBlum, Master.instance.PiczCoin, 1);

			PlayerManager.instance.CoinCollected += NagrodaPrzek;
			PoolManager.Pools["GUI"].Despawn(trans);
		}
	}
}
