/*
 * Every frame, stretches Srodek between A and B by placing it at their midpoint, turning it to the
 * A-to-B angle and scaling its x to a tenth of their distance. It also emits PartFire from A,
 * steers its live particles toward B and places PartFire2 at B.
 */
using UnityEngine;

public class LiniaPomiedzy : MonoBehaviour {
	public Transform A, B, Srodek;
	public ParticleSystem PartFire;
	public ParticleSystem PartFire2;

	private ParticleSystem.Particle[] Ogienki;

	int maxParticle = 500;

	public float speed = 0.1f;
	public float speed2 = 2000f;
	// Use this for initialization
	void Start () {
		
		maxParticle = PartFire.maxParticles;
		// Sized to the system's max particles so GetParticles can return every live particle.
		Ogienki = new ParticleSystem.Particle[maxParticle];
	}
	
	// Update is called once per frame
	void Update () {

		ObliczSrodek();
	}

	void ObliczSrodek()
	{
		Srodek.position = Srodek2Wektorow(2f, A.position, B.position);

		Srodek.eulerAngles = new Vector3(Srodek.eulerAngles.x, Srodek.eulerAngles.y, AnglePomiedzy2(A.position, B.position));

		Srodek.localScale = new Vector3(SkalaOdl(10f, A.position, B.position), Srodek.localScale.y, Srodek.localScale.z);

		PartFire.transform.position = A.position;

		// GetParticles copies the particles out, so changes take effect only through SetParticles
		// below.
		int ile = PartFire.GetParticles(Ogienki);

		for (int i = 0; i < ile; i++)
		{
			float odl = Vector3.Distance(Ogienki[i].position, B.position);

			// Blends each velocity toward a vector of length speed2 aimed at B; with speed 0.1 at
			// 60 fps the factor is about 0.0017 per frame, so particles curve gradually.
			Ogienki[i].velocity = Vector3.Lerp(Ogienki[i].velocity, (B.position - Ogienki[i].position).normalized * speed2, speed*Time.deltaTime);

			float MaxOdl = Vector3.Distance(A.position, B.position);

			// Ends a particle once it is within 100 of B or farther from B than A is; the
			// non-short-circuit | gives the same result as ||.
			if (odl < 100 | MaxOdl < odl)
				Ogienki[i].remainingLifetime = 0;
		}
		PartFire.SetParticles(Ogienki, ile);

		PartFire2.transform.position = B.position;
	}

	/// <summary>
	/// With a divisor of 2 this gives the midpoint: (0,0) and (10,4) give (5,2).
	/// </summary>
	public Vector3 Srodek2Wektorow(float IlePodzielic, Vector3 A, Vector3 B)
	{
		return (A + B) / IlePodzielic;
	}

	public float AnglePomiedzy2(Vector3 A, Vector3 B)
	{
		Vector3 v = B - A;

		return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// For a distance of 500 and a divisor of 10 it returns 50.
	/// </summary>
	public float SkalaOdl(float IlePodzielic, Vector3 A, Vector3 B)
	{
		float FloatRet = Vector3.Distance(B, A);

		FloatRet /= IlePodzielic;

		return FloatRet;
	}

}
