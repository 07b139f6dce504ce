// Stand-in for NGUI's UIToggle: keeps the checked value only.
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    [SerializeField] bool mValue;

    public bool value
    {
        get { return mValue; }
        set { mValue = value; }
    }
}
