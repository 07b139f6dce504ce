// Stand-in for NGUI's UIToggledObjects: when its toggle changes, activates the objects in
// `activate` and deactivates those in `deactivate` (the other way round when it turns off).
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    internal void Toggle(bool value)
    {
        foreach (GameObject go in activate) if (go != null) go.SetActive(value);
        foreach (GameObject go in deactivate) if (go != null) go.SetActive(!value);
    }
}
