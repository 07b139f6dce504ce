using UnityEngine;
using System.Collections;

/// <summary>
/// The player's coin collector (layer 26, a circle trigger). Powieksz turns it into a magnet for
/// a while: a wider radius and Master.MamMagnez set, both restored afterwards.
/// </summary>
public class ZbieraczMonet : MonoBehaviour {

	public static ZbieraczMonet instance;

	CircleCollider2D Kolo;
	float StartPromien;

	void Awake () {
		instance = this;
		Kolo = GetComponent<CircleCollider2D>();
		StartPromien = Kolo.radius;
	}

	/// <summary>
	/// A second magnet while one is on starts the time again.
	/// </summary>
	public void Powieksz (float Promien, float Czas) {
		StopAllCoroutines();
		StartCoroutine(PowiekszE(Promien, Czas));
	}

	IEnumerator PowiekszE (float Promien, float Czas) {
		Kolo.radius = Promien;
		Master.instance.MamMagnez = true;
		yield return new WaitForSeconds(Czas);
		Kolo.radius = StartPromien;
		Master.instance.MamMagnez = false;
	}
}
