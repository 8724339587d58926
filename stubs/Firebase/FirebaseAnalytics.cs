// Stand-in for Firebase Analytics (no analytics service here): events are printed and recorded.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        /// <summary>
        /// Real FirebaseAnalytics keeps no such list; its events go to the service.
        /// </summary>
        public static readonly List<string> LoggedEvents = new List<string>();

        public static void LogEvent(string name)
        {
            Record(name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Record(name + " " + parameterName + "=" + parameterValue);
        }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            Record(name + " " + parameterName + "=" + parameterValue);
        }

        static void Record(string loggedEvent)
        {
            LoggedEvents.Add(loggedEvent);
            Debug.Log("Analytics: " + loggedEvent);
        }
    }
}
