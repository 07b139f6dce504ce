/*
 * Each time the object is spawned from the pool, it grows from zero to Master's BSkala over BTime
 * seconds with QuadOut easing, then despawns itself. A second tween over the same time fades the
 * sprite's alpha from 0.05 to 0.
 */
using UnityEngine;
using PathologicalGames;

public class Bobma : MonoBehaviour {
  private GoTween myTween;
  private GoTween myTween2;
  private Transform Partikle1;
  public float Speed = 1f;
  public float Skala = 300f;
  public tk2dSprite KolorSprite;
  public Color KoloBomby = Color.white;
  public float KolorA = 0;
  /// <summary>
  /// A property is used so that GoKit's floatProp can tween it by name; each set rewrites the
  /// sprite color with KoloBomby's RGB.
  /// </summary>
  public float KolorAlfa {
	set {
		KolorA = value;
		KolorSprite.color = new Color(KoloBomby.r, KoloBomby.g, KoloBomby.b, value);
	}
	get {
		return KolorA;
	}
  }
  
  void OnSpawned () {
  	Speed = Master.instance.BTime;
	Skala = Master.instance.BSkala;
  	transform.localScale = new Vector3(0f,0f,0f);

  	// Destroys the last spawn's tween so it cannot despawn this reused instance early.
  	if (myTween != null)
  	{
  		myTween.destroy();
  	}
  	KolorAlfa = 0.05f;
  	// defaultEaseType is static, so it also sets the ease for other tweens created after this.
  	Go.defaultEaseType = GoEaseType.QuadOut;
  	myTween = Go.to(transform, Speed, new GoTweenConfig().scale(new Vector3(Skala, Skala, Skala)).onComplete(c =>
  	{
  		Koniec();
  	}));


  	if (myTween2 != null)
  	{
  		myTween2.destroy();
  	}
  	Go.defaultEaseType = GoEaseType.QuadOut;
  	myTween2 = Go.to(this, Speed, new GoTweenConfig().floatProp("KolorAlfa", 0f));
  }

  private void Koniec()
  {
  	PoolManager.Pools["P"].Despawn(transform);
  }
  
	void OnTriggerEnter2D (Collider2D other) {
	}

}
