/*
 * Declares a static instance, a debug string list, an index, a question-window flag and a cloud
 * data file name; Awake and PublikujWyniki do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class IOS_Menager : MonoBehaviour {

	public static IOS_Menager instance;

    public List<string> DebugString;

	public int idString;
	public bool OknoZPytaniem;

    public string NazwaPliku = "CloudData_DragonHills.txt";

	// Use this for initialization
	void Awake () {
	}

    public void PublikujWyniki()
    {
    }
}
