/*
 * Cycles through the Resources clip names in Dzwiek1, one per second: each tick loads the named
 * AudioClip, plays it on this object's AudioSource and unloads unused assets.
 */
using UnityEngine;
using System.Collections;

public class TestSoundContener : MonoBehaviour
{
    public string[] Dzwiek1;

    public AudioClip KontenerAudio;
    public int liczba;

    IEnumerator Start()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            KontenerAudio = Resources.Load(Dzwiek1[liczba], typeof(AudioClip)) as AudioClip;
            this.GetComponent<AudioSource>().clip = KontenerAudio;
            this.GetComponent<AudioSource>().Play();

            Resources.UnloadUnusedAssets();

            // Wraps after the last entry, so three names play as 0, 1, 2, 0.
            if (liczba < Dzwiek1.Length - 1)
            {
                liczba++;
            }
            else
            {
                liczba = 0;
            }
        }
    }

    void Update()
    {

    }
}
