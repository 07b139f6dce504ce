/*
 * Shows one randomly chosen hair sprite, tinted with a random color from Kolory, and hides all the
 * others.
 */
using UnityEngine;

public class SetHair : MonoBehaviour {

    public tk2dSprite[] Wlosy;
    public Color[] Kolory;

    void Start()
    {
        SetHead(Random.Range(0, Wlosy.Length), Random.Range(0, Kolory.Length));
    }

    void SetHead(int ktoreWlosy, int Kolor)
    {
        int Counter = 0;

        // Counter mirrors the foreach index so it can be compared with ktoreWlosy.
        foreach (tk2dSprite item in Wlosy)
        {
            if (Counter == ktoreWlosy)
            {
                item.gameObject.SetActive(true);
                item.color = Kolory[Kolor];
            }
            else
            {
                item.gameObject.SetActive(false);
            }

            Counter++;
        }
    }

}
