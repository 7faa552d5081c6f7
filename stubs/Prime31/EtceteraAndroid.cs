// Stands in for Prime31's Etcetera Android plug-in: the native share sheet is printed.
using UnityEngine;

namespace Prime31
{
    public static class EtceteraAndroid
    {
        public static void shareWithNativeShareIntent(string text, string subject, string chooser)
        {
            Debug.Log("share " + subject + ": " + text + " (" + chooser + ")");
        }
    }
}
