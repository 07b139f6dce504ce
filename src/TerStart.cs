/*
 * Publishes the most recently awakened instance statically and holds one GameObject reference.
 */
using UnityEngine;

public class TerStart : MonoBehaviour
{
    public static TerStart instance;
    private void Awake() { TerStart.instance = this; }
    public GameObject Ksiezniczka;
}
