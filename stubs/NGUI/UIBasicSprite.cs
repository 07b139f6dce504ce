// Stand-in for NGUI's UIBasicSprite: keeps the fill amount only.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
    [SerializeField] float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value; }
    }
}
