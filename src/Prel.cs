/*
 * Positions a pooled GUI fill sprite over this world object each frame. The sprite is spawned from
 * Prefab/PrelMin into pool "GUI" on enable and despawned on disable; SetLife sets its fill amount.
 */
using UnityEngine;
using PathologicalGames;

public class Prel : MonoBehaviour {


	public Transform Target;

	public Transform trans;

	public Camera worldCamera;
	public Camera guiCamera;

	public Transform PrelMini;

	  public UISprite FillSprite; // GUI indicator to display remaining health

	// Use this for initialization
	void Awake () {

		trans=transform;


		worldCamera =Master.instance.Kamera2d;
		guiCamera = Master.instance.KameraGui;

		PrelMini = Resources.Load("Prefab/PrelMin",(typeof(Transform))) as Transform;
	
	}

	public void SetLife(float Life)
	{


		FillSprite.fillAmount= Life;


	}
	
	void OnEnable () {

		Transform SpawnA1 = PoolManager.Pools["GUI"].Spawn(PrelMini, trans.position, Quaternion.identity);

		SpawnA1.localScale = new Vector3(0.5f,0.5f,0.5f);

		Target = SpawnA1;





		// From here on FillSprite refers to the spawned copy, so SetLife affects that copy.
		FillSprite = Target.gameObject.GetComponent<UISprite>();

		Target.localScale = new Vector3(0.5f,0.5f,0.5f);
	}


	void OnDisable () {

		if(Target !=null){

// Despawned only if still active; the reference is dropped either way.
if(Target.gameObject.activeSelf){
			

			PoolManager.Pools["GUI"].Despawn(Target);
}
		}
				Target = null;
	}

	void LateUpdate()
	{
if(Target!=null){
			

			// Maps the world position to the GUI camera through viewport coordinates. A point at
			// viewport (0.5, 0.5) lands at the centre of the GUI view.
			Vector3 pos = worldCamera.WorldToViewportPoint (trans.position);

			//z always 0 in UI
			pos = guiCamera.ViewportToWorldPoint (pos);

			Target.position = new  Vector3 (pos.x, pos.y, 0);
}
		}

}
