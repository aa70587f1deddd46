// Stand-in for Unity Analytics (UnityEngine.Analytics: Analytics.CustomEvent): written from the
// game's callers. An event is written to the console as one line instead of being sent.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string line = "[analytics] " + customEventName;
            if (eventData != null)
                foreach (KeyValuePair<string, object> pair in eventData)
                    line += " " + pair.Key + "=" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
            Debug.Log(line);
        }
    }
}
