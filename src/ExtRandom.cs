using UnityEngine;

/// <summary>
/// Random helpers: a 50/50 flip, odds a against b, and an in-place array shuffle.
/// </summary>
public static class ExtRandom<T> {

	public static bool SplitChance () {
		return Random.Range(0, 2) == 0;
	}

	/// <summary>
	/// True with odds a against b, i.e. a/(a+b): Chance(30, 70) is true 30% of the time.
	/// </summary>
	public static bool Chance (int a, int b) {
		if (a <= 0) {
			return false;
		}
		return Random.Range(0, a + b) < a;
	}

	/// <summary>
	/// Fisher-Yates shuffle of the array itself, which is also returned.
	/// </summary>
	public static T[] Shuffle (T[] Tablica) {
		for (int i = Tablica.Length - 1; i > 0; i--) {
			int j = Random.Range(0, i + 1);
			T Temp = Tablica[i];
			Tablica[i] = Tablica[j];
			Tablica[j] = Temp;
		}
		return Tablica;
	}
}
