/*
 * Hazard on the ball's path that is either lava or a plain damaging object, optionally an axe
 * (Topor) that can be knocked away. Lava freezes into a solid layer-8 obstacle when the ball has
 * PokonajLawe or when a physics object tagged F touches it. Freezing changes the layer, the
 * trigger state and the sprite colours, which the pool's OnSpawned puts back on the next spawn. A
 * contact with the ball while not frozen takes away life, pushes the ball back, or removes the
 * axe.
 */
using UnityEngine;

public class Killer : MonoBehaviour {
	public bool lawa = false;
	public bool MalaLawa = false;
	public float Moc = 0.5f;
	public Color LawaBluee = new Color(0.1f, 0.8f, 1f, 1f);
    public Color MojKolor = Color.grey;
	public tk2dSprite[] SprajtyLaw;
	public GameObject[] DoWyl;
	
	public bool Topor = false;
	private bool CzyPierwszyRaz = false;
	private Color[] Kolory;
	private int Warstwa;
	public float SizeSkr = 15f;

	/// <summary>
	/// Pool callback. The first spawn caches the layer (and, for small lava, the sprite colours),
	/// and later spawns restore them because freezing sets layer 8 and tints them blue. Every spawn
	/// makes lava a trigger again and turns small lava's collider back on after a burn.
	/// </summary>
	void OnSpawned(){
		if(CzyPierwszyRaz == false){
			Warstwa = gameObject.layer;
		}
		gameObject.layer = Warstwa;
		if(lawa){
			GetComponent<Collider2D>().isTrigger = true;
		}
		if(CzyPierwszyRaz == false & MalaLawa){
		GetComponent<Collider2D>().isTrigger = true;
		GetComponent<Collider2D>().enabled = true;
        // Colours are saved only on the first spawn, while the sprites still have their unfrozen
        // tint.
        Kolory = new Color[SprajtyLaw.Length];
            for (int i = 0; i < Kolory.Length; i++)
            { 
                Kolory[i] = SprajtyLaw[i].color;
            }
		}
		if(CzyPierwszyRaz == true & MalaLawa){
			for(int i = 0; i < Kolory.Length; i++){
				SprajtyLaw[i].color = Kolory[i];
			}
		}
		if(MalaLawa){
			GetComponent<Collider2D>().enabled = true;
			for(int i = 0; i < DoWyl.Length; i++){
				DoWyl[i].SetActive(true);
			}
		}
		CzyPierwszyRaz = true;
	}

	void Zamarazanie(){
		if(MalaLawa){
			for(int i = 0; i < DoWyl.Length; i++){
				DoWyl[i].SetActive(false);
			}
		}
		AudioManager.instance.Audio2FromString("Froze", UnityEngine.Random.Range(0.88f, 1.22f), 1f);
		Master.instance.PartDymKol = LawaBluee;
		//partDym
		PathologicalGames.PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDym, transform.position, Quaternion.identity);
		// Layer 8 marks the frozen state: later ball contacts skip the damage block. Large lava
		// also stops being a trigger and becomes solid.
		gameObject.layer = 8;
		if(!MalaLawa){
		GetComponent<Collider2D>().isTrigger = false;
		}
        if (SprajtyLaw != null && SprajtyLaw.Length > 0)
        {
            foreach (tk2dSprite Sprajt in SprajtyLaw)
            {
                Sprajt.color = LawaBluee;
            }
        }
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.layer == 10 || other.gameObject.layer == 12)         //Kulka
		{
            // Freezing happens before the layer check, so a ball with PokonajLawe freezes lava and
            // takes no damage on the same contact.
            if (Kulka.instance.PokonajLawe & lawa)
            {
                Zamarazanie();
            }
            if (gameObject.layer != 8)  //not froze
            {
                if (lawa)  //jesli lawa
                {
                    if (!MalaLawa)  //if duza lawa
                    {
                        // Large lava ends the run at once by marking the ball burned and setting
                        // Life to 0.
                        Kulka.instance.Spalony = true;
                        PlayerManager.instance.Life = 0;
                    }
                    if (MalaLawa)     //maleLawa
                    {
                        PlayerManager.instance.Life -= Moc;
                        AudioManager.instance.Audio1FromString("BurnHurt", UnityEngine.Random.Range(0.89f, 1.11f), 1f);
                        if (PlayerManager.instance.Life <= 0)
                        {
                            Kulka.instance.Spalony = true;
                        }
                        Master.instance.PartKol = new Color(1f, 0.6f, 0.0f, 1f);
                        Master.instance.PartSize = 100f;
                        PathologicalGames.PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, transform.position, Quaternion.identity);
                        for (int i = 0; i < DoWyl.Length; i++)
                        {
                            DoWyl[i].SetActive(false);
                        }
                        // Small lava turns off its collider after one burn; OnSpawned turns it on
                        // again.
                        GetComponent<Collider2D>().enabled = false;
                    }
                }
                else  //nie lawa
                {
                    AudioManager.instance.Audio2FromString("Metal", 1f, 1f);
                }
                if (!Kulka.instance.Rozwalacz)
                {
                    AudioManager.instance.Audio1FromString(AudioKontener.instance.RykSmoka[0], 1f, 1f);

                    // With Rozwalacz off, this deduction adds to the small-lava one above, so with
                    // Moc 0.5 one small-lava touch costs 1.0 life.
                    PlayerManager.instance.Life -= Moc;

                    Camera_T.instance.Shake(0.8f, 7.5f);
                    if (!Topor)
                    {
                        // The ball is thrown back at (-250, 250), except by axes, which are
                        // removed, and small lava.
                        if (!MalaLawa)
                        {
                            Kulka.instance.GetComponent<Rigidbody2D>().velocity = new Vector2(-250, 250);
                        }
                    }
                    else
                    {
                        Usun();
                    }

                }
                // Together with the branch above, an axe is removed on every ball contact while
                // not frozen; Rozwalacz only decides whether life is lost and the shake and roar
                // play.
                if (Kulka.instance.Rozwalacz & Topor)
                {
                    Usun();
                }

            }
		}
        else if (other.gameObject.layer == 24) // FIZYKA
        {
            // Only lava reacts to layer 24, and only to objects tagged "F", which freeze it.
            if (lawa)  //jesli lawa
            {
                if (other.gameObject.tag == "F")
                {
                    Zamarazanie();
                }
            }
        }
	}

	void Usun(){
		print("UsuwamTopor");
		Master.instance.PartKol = MojKolor;
		Master.instance.PartSize = SizeSkr;
		PathologicalGames.PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartStone_, transform.position, Quaternion.identity);
		// Spawns stone particles with this object's colour and size, then returns the object to
		// the "P" pool.
		PathologicalGames.PoolManager.Pools["P"].Despawn(transform);
	}

}
