using UnityEngine;

/// <summary>
/// Has no logic; attaching it changes no behaviour.
/// </summary>
public class RobakSkr : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
