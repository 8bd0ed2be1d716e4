/*
 * Sends a named event and its key-value data to Unity Analytics as a custom event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticsController : MonoBehaviour
{

    void Start()
    {
    }

    public void trackEvent(string eventName, Dictionary<string, object> eventData)
    {
        Analytics.CustomEvent(eventName, eventData);
    }

}
