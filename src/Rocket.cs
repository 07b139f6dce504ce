/*
 * Moves a body at a constant horizontal Speed while its downward SpeedY eases back toward zero on
 * each physics step.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {
	public float Speed = -50.0f;
	
	public float SpeedY = -700.0f;
	
	public Rigidbody2D Rig;
	
	// Use this for initialization
	void Start ()
	{
		Rig = GetComponent<Rigidbody2D>();
	}

	bool szybkiPowrot;

	/// <summary>
	/// Both branches start at -800 and differ only in recovery: 1500 per second with no clamp, or
	/// 4000 per second with SpeedY then held at 0.
	/// </summary>
	void OnEnable()
	{
		if(ExtRandom<bool>.SplitChance())
		{
			SpeedY = -800.0f;
			szybkiPowrot = false;
		}
		else
		{
			SpeedY = -800.0f;
			szybkiPowrot = true;
		}
	}
	
	void FixedUpdate()
	{
		Rig.velocity = new Vector2(Speed, SpeedY);

		if(szybkiPowrot == false)
		{
			if(SpeedY < 0)
				SpeedY += 1500.0f * Time.deltaTime;
		}else
		{
			if(SpeedY < 0)
				SpeedY += 4000.0f * Time.deltaTime;
			else SpeedY = 0.0f;
		}
	}

}
