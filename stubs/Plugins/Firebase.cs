// Stand-in for the Firebase Analytics plug-in: events go to the log instead of the analytics service.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Debug.Log("FirebaseAnalytics: " + name);
    }
}
