// Stand-in for EasyTouch: the touch events the scripts listen to, raised by the example's taps.
using UnityEngine;

public class Gesture
{
    public GameObject pickedObject;
}

public static class EasyTouch
{
    public delegate void TouchHandler(Gesture gesture);
    public static event TouchHandler On_TouchStart;
    public static event TouchHandler On_SimpleTap;

    /// <summary>A finger put down and lifted on the gesture's object (or on nothing).</summary>
    public static void Tap(Gesture gesture)
    {
        if (On_TouchStart != null) On_TouchStart(gesture);
        if (On_SimpleTap != null) On_SimpleTap(gesture);
    }
}
