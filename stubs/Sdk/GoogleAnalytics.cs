// Stand-in for the analytics SDK component (GoogleAnalyticsV4): records and prints each event.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public readonly List<string> Events = new List<string>();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        string line = eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value;
        Events.Add(line);
        Debug.Log("Analytics: " + line);
    }
}
