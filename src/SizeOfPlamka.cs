/*
 * On each enable, scales the sprite uniformly to Master.instance.SizePlamka.
 */
using UnityEngine;

public class SizeOfPlamka : MonoBehaviour {

    public tk2dSprite Spritee;

    void OnEnable()
    {
        float Rozmiar = Master.instance.SizePlamka;
        Spritee.scale = new Vector3(Rozmiar, Rozmiar, Rozmiar);
    }
}
