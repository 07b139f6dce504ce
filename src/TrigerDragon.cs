/*
 * Reacts to 2D trigger contacts by destroying scenery, and picks the effect from the other
 * object's layer and tag. Layer 23 handles fences (Plot), trees and houses (Domek) without any
 * condition. Layer 28 (tag K) and layer 16 (tag Domek) are handled only when Rozwalacz is set.
 * Each handled hit disables the touched object and spawns pooled effects and debris from pool "P".
 * House and K hits raise HitEvent with true, and Dostal lets other code raise it too.
 */
using UnityEngine;
using PathologicalGames;

public class TrigerDragon : MonoBehaviour

{
    /// <summary>
    /// Wood-particle prefab cached from ObiektyManager in Start and spawned on fence hits.
    /// </summary>
    private Transform PartikleDrewn;
    /// <summary>
    /// When set, contacts on layer 28 with tag K and on layer 16 with tag Domek are also destroyed.
    /// </summary>
    public bool Rozwalacz;
    public delegate void Hit(bool h);
    			/// <summary>
    			/// Raised with true on every house or K destruction and by Dostal; each raise is
    			/// null-checked because there may be no subscriber.
    			/// </summary>
    			public event Hit HitEvent;
				void Start()
				{
					PartikleDrewn = ObiektyManager.instance.PartDrewno_; 
				}
    			/// <summary>
    			/// Lets other code raise HitEvent without a trigger contact.
    			/// </summary>
    			public void Dostal() 
				{
					if(HitEvent != null)
					{
						HitEvent (true);
					}
				}

    void OnTriggerEnter2D(Collider2D other)
    {
        // Layers are tested in the order 23, 28, 16; any other layer does nothing.
        if (other.gameObject.layer == 23)
        {
            if (other.gameObject.tag == "Plot")
            {
                other.gameObject.SetActive(false);
                // PartKol and PartSize are shared Master fields that several branches overwrite,
                // so each branch sets them immediately before the particle Spawn they belong to.
                Master.instance.PartKol = Master.instance.Brazowy;
                Master.instance.PartSize = 10;
                PoolManager.Pools["P"].Spawn(PartikleDrewn, other.gameObject.transform.position, Quaternion.identity);
                // With int bounds Random.Range excludes the max, so the index is 0 or 1; the pitch
                // is a float from 0.89 to 1.22.
                AudioManager.instance.Audio2FromString(AudioKontener.instance.Destruct[Random.Range(0, 2)], Random.Range(0.89f, 1.22f), 1);
            }

            else
            if (other.gameObject.tag == "Tree")
            {
                other.gameObject.SetActive(false);
                AudioManager.instance.Audio1FromString("Brr", Random.Range(0.89f, 1.22f), 1);
                Transform choinka = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.ChoinkaP, other.transform.position, Quaternion.identity);
                // The falling tree inherits the ball's speed, horizontal times 1.1 and vertical
                // plus 300, so a ball velocity of (100, -50) gives (110, 250).
                choinka.GetComponent<Rigidbody2D>().velocity = new Vector2(Kulka.instance.GetComponent<Rigidbody2D>().velocity.x * 1.1f, Kulka.instance.GetComponent<Rigidbody2D>().velocity.y + 300);
                // Integer bounds, so the spin ranges from -300 to 299.
                choinka.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-300, 300);

            }
            else
            if (other.gameObject.tag == "Domek")
            {
                // Counts houses destroyed while Kulka's RodzajSmoka is 3.
                if (Kulka.instance != null && Kulka.instance.RodzajSmoka == 3) { Master.instance.IleDomRozLatajacym += 1; }


                other.gameObject.SetActive(false);
				// Slow motion is triggered only when ExtRandom<bool>.Chance(5,95) returns true.
				if(ExtRandom<bool>.Chance(5,95)){Master.instance.SlowMotion(0.25f, 0.1f,  0.01f, 0.25f);}
				
                Master.instance.PartDymKol = Color.white;
                PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo2, other.transform.position, Quaternion.identity);
                Camera_T.instance.Shake(0.5f, 5.5f);
                AudioManager.instance.Audio3FromString("explo1", Random.Range(0.89f, 1.22f), 1);
                Master.instance.Score(1, other.transform.position);
                // Two debris pieces: this one follows the ball at 1.5 times its velocity, so (200,
                // 100) becomes (300, 150); the second flies right at 200 to 499 and up at 300.
                Transform domek1 = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.CzDomek, other.transform.position, Quaternion.identity);
                domek1.GetComponent<Rigidbody2D>().velocity = Kulka.instance.GetComponent<Rigidbody2D>().velocity * 1.5f;
                domek1.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-300, 300);
                Transform domek = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.CzDomek, other.transform.position, Quaternion.identity);
                domek.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(200, 500), 300);
                domek.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-300, 300);
                
                Master.instance.PartKol = Color.red;
                Master.instance.PartSize = 250;
                PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, other.transform.position, Quaternion.identity);
                // Gold can drop only once TempLewelExp exceeds 1, and the prefab is loaded from
                // Resources on each drop.
                if (ExtRandom<bool>.Chance(10, 100)&&Master.instance.TempLewelExp>1)
                {UnityEngine.Object gold = Resources.Load("Prefab/Zloto", typeof (Transform));
                    PoolManager.Pools["P"].Spawn(gold as Transform, other.transform.position, Quaternion.identity);
                }
                Master.instance.ZliczanieDestuction(other.transform.position);

				if(HitEvent != null)
				{
					HitEvent (true);
				}
            }
        }
        else
            if (other.gameObject.layer == 28)
            {
                // Unlike the layer 23 house path, this one awards no Score and spawns only one
                // debris piece.
                if (Rozwalacz && other.gameObject.tag == "K")
                {
                    Master.instance.ZliczanieDestuction(other.transform.position);
                    Master.instance.PartDymKol = Color.red;
                    PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo2, other.transform.position, Quaternion.identity);
                    Camera_T.instance.Shake(0.5f, 5.5f);
                    AudioManager.instance.Audio3FromString("Exp2", Random.Range(0.89f, 1.22f), 1);
                    Transform domek1 = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.CzDomek, other.transform.position, Quaternion.identity);
                    domek1.GetComponent<Rigidbody2D>().velocity = Kulka.instance.GetComponent<Rigidbody2D>().velocity * 1.5f;
                    domek1.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-300, 300);
                    other.gameObject.SetActive(false);
					if(HitEvent != null)
					{
						HitEvent (true);
					}
                }
            }
            else
                if (other.gameObject.layer == 16)
                {
                    // This path scores 25 instead of 1 and spawns a Bomba at this object's own
                    // position, not at the house.
                    if (Rozwalacz)
                    {
                        if (other.gameObject.tag == "Domek")
                        {
                            Master.instance.ZliczanieDestuction(other.transform.position);
                            other.gameObject.SetActive(false);
                            Master.instance.PartDymKol = Color.white;
                            PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo2, other.transform.position, Quaternion.identity);
                            UnityEngine.Object bomba = Resources.Load("Prefab/Bomba", typeof (Transform));
                            PoolManager.Pools["P"].Spawn(bomba as Transform, transform.position, Quaternion.identity);
                            Camera_T.instance.Shake(0.5f, 5.5f);
                            AudioManager.instance.Audio3FromString("explo2", Random.Range(0.89f, 1.22f), 1);
                            Master.instance.Score(25, other.transform.position);
                            Transform domek1 = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.CzDomek, other.transform.position, Quaternion.identity);
                            domek1.GetComponent<Rigidbody2D>().velocity = Kulka.instance.GetComponent<Rigidbody2D>().velocity * 1.5f;
                            domek1.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-300, 300);
                            Transform domek = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.CzDomek, other.transform.position, Quaternion.identity);
                            domek.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(200, 500), 300);
                            domek.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-300, 300);

					if(HitEvent != null)
					{
						HitEvent (true);
					}
                        }
                    }
                }

    }
}
