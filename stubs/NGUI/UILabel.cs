// Stand-in for NGUI's UILabel: keeps the text (and, as a widget, the colour) only.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value; }
    }
}
