// Stand-in for NGUI's UIWidget: keeps the colour only.
using UnityEngine;

public class UIWidget : UIRect
{
    [SerializeField] Color mColor = Color.white;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }
}
