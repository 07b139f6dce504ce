// Stand-in for EasyTouch: the static touch and swipe events, raised by the start program's commands.
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    public enum SwipeType { None, Left, Right, Up, Down, UpLeft, UpRight, DownLeft, DownRight, Other }

    public delegate void SwipeHandler(Gesture gesture);
    public delegate void TouchStartHandler(Gesture gesture);
    public delegate void TouchUpHandler(Gesture gesture);

    public static event SwipeHandler On_Swipe;
    public static event TouchStartHandler On_TouchStart;
    public static event TouchUpHandler On_TouchUp;

    // A finger down.
    public static void RaiseTouchStart()
    {
        TouchStartHandler handler = On_TouchStart;
        if (handler != null) handler(new Gesture());
    }

    // A finger up.
    public static void RaiseTouchUp()
    {
        TouchUpHandler handler = On_TouchUp;
        if (handler != null) handler(new Gesture());
    }

    public static void RaiseSwipe(SwipeType swipe)
    {
        SwipeHandler handler = On_Swipe;
        if (handler != null) handler(new Gesture { swipe = swipe });
    }

    // Drops every listener, so none outlives a reset of the engine.
    internal static void ResetState()
    {
        On_Swipe = null;
        On_TouchStart = null;
        On_TouchUp = null;
    }
}
