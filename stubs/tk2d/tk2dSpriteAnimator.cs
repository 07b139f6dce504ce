// Stand-in for 2D Toolkit's tk2dSpriteAnimator: keeps whether it plays.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public bool Playing { get; private set; }

    public void PlayFrom(float clipStartTime)
    {
        Playing = true;
    }

    public void Stop()
    {
        Playing = false;
    }
}
