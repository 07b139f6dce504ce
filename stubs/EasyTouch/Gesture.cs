// Stand-in for EasyTouch's Gesture: what a touch or swipe event hands its listeners.
public class Gesture
{
    public EasyTouch.SwipeType swipe = EasyTouch.SwipeType.None;
}
