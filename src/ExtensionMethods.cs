/*
 * ObslSkala returns wartoscZmienna's fraction between min and max; Srodek2Wektorow returns A and
 * B's midpoint.
 */
using UnityEngine;

public static class ExtensionMethods
{
	public static float ObslSkala(this float Skala , float min, float max, float wartoscZmienna) {
		
		return Skala = (wartoscZmienna - min) / (max-min);
	}
	public static Vector3 Srodek2Wektorow(this Vector3 Srodek,Vector3 A,Vector3 B){
		return Srodek = (A+B)/2;
	}
}
