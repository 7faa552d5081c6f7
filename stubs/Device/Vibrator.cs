// Stands in for the Android device vibrator: a vibration is printed.
using UnityEngine;

public static class Vibrator
{
    public static void Vibrate(long ms)
    {
        Debug.Log("vibrate " + ms);
    }
}
