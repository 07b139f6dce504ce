using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class resetTrail : MonoBehaviour {

	public SmokeTrail SmokeTrail;

	/// <summary>
	/// The pool reuses this object, so the old trail is cleared on each spawn.
	/// </summary>
	void OnSpawned()
	{
		SmokeTrail.ClearSystem(true);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
