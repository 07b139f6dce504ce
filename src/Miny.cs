using UnityEngine;

/// <summary>
/// The player's face. ZmienTwarz stores the expression (0 calm, 1 attacking) and has the Twarz
/// below this object show the matching mouth and eyes.
/// </summary>
public class Miny : MonoBehaviour {

	public int Mina;

	public void ZmienTwarz (int NowaMina) {
		Mina = NowaMina;
		gameObject.BroadcastMessage("MinaUsta", Mina);
		gameObject.BroadcastMessage("MinaOczy", Mina);
	}
}
