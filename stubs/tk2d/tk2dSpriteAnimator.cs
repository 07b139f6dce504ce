// Stand-in for 2D Toolkit's tk2dSpriteAnimator: keeps whether it plays and from what clip time.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public bool Playing { get; private set; }

    // The clip time given to the last PlayFrom, in seconds.
    public float ClipTimeSeconds { get; private set; }

    public void PlayFrom(float clipStartTime)
    {
        Playing = true;
        ClipTimeSeconds = clipStartTime;
    }

    public void Stop()
    {
        Playing = false;
    }
}
