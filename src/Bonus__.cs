using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// Places a pooled GUI label showing "+" and Master's KasaAmount at the screen spot of Master's
/// ScorePoz. It maps that point from the world camera to the viewport, then to the GUI camera.
/// Koniec despawns the label one frame later, hands the amount to Master's NagrPrzek and spawns
/// CoinMotio at Konterer's position.
/// </summary>
public class Bonus__ : MonoBehaviour {
  public Transform trans;
  public Animation Anim;
  public Vector3 Target;
  public Camera worldCamera;
  public Camera guiCamera;
  public UILabel Text;
  public Transform CoinMotio;
  public Transform Konterer;

  void Awake () {
	  worldCamera = Master.instance.Kamera2d;
	  guiCamera = Master.instance.KameraGui;
	  trans = transform;
  }

  void OnEnable () {
	  // The target is read on every enable, but the position is set only once here, not every
	  // frame.
	  Target = Master.instance.ScorePoz;
	  Anim.Rewind();
	  Anim.Play();
	  LateUpdate1();
  }

  public int PRzekazKase = 0;
  void OnSpawned () {
	  trans.localScale = new Vector3(1f,1f,1f);
	  // The amount is captured at spawn, so later changes to KasaAmount do not alter what Zakoncz
	  // hands on.
	  PRzekazKase = Master.instance.KasaAmount;
	  Text.text = "+"+PRzekazKase.ToString();
  }

  void LateUpdate1 () {
  	Vector3 viewportPoint = worldCamera.WorldToViewportPoint(Target);
    viewportPoint = guiCamera.ViewportToWorldPoint( viewportPoint );
    trans.position = new Vector3(viewportPoint.x, viewportPoint.y, 0);
  }
  
  void Koniec () {
	  StartCoroutine(Zakoncz());
  }

  IEnumerator Zakoncz () {
	  yield return null;
  	  PoolManager.Pools["GUI"].Despawn(trans);
  	  // PRzekazKase is still readable after the despawn, so handing it on here works.
  	  Master.instance.NagrPrzek = PRzekazKase;
      PoolManager.Pools["GUI"].Spawn(this.CoinMotio, Konterer.transform.position, Quaternion.identity);
  }
}
