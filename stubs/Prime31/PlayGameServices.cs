// Stands in for Prime31's Google Play Games plug-in: local sign-in, printed achievements, a cloud slot file.
using System;
using System.IO;
using UnityEngine;

namespace Prime31
{
    public static class PlayGameServices
    {
        static bool signed_in;

        public static bool isSignedIn()
        {
            return signed_in;
        }

        public static void authenticate()
        {
            // Signs in at once and raises no event; the Prime31 plug-in signs in asynchronously
            // and reports through events.
            signed_in = true;
        }

        public static void signOut()
        {
            signed_in = false;
        }

        public static void unlockAchievement(string id)
        {
            Debug.Log("achievement " + id);
        }

        static string slot = Path.Combine(Application.persistentDataPath, "cloud_slot");

        public static void saveToSlot(string data)
        {
            File.WriteAllText(slot, data);
        }

        public static string loadFromSlot()
        {
            return File.Exists(slot) ? File.ReadAllText(slot) : null;
        }

        public static DateTime slotDate()
        {
            return File.GetLastWriteTime(slot);
        }

        public static void deleteSlot()
        {
            File.Delete(slot);
        }
    }
}
