using UnityEngine;

/// <summary>
/// Fire breath on some player variants: FireOn starts and stops the PartFire1 particles.
/// </summary>
public class Strzelado : MonoBehaviour {

	public ParticleSystem PartFire1;

	bool FireOnT;
	public bool FireOn {
		get { return FireOnT; }
		set {
			FireOnT = value;
			if (PartFire1 == null) {
				return;
			}
			if (FireOnT) {
				PartFire1.Play();
			} else {
				PartFire1.Stop();
			}
		}
	}
}
