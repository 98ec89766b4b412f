// Stand-in for the analytics service: screens are written to the log and sent nowhere.
using UnityEngine;

public class GoogleAnalytics
{
    public static GoogleAnalytics instance = new GoogleAnalytics();

    public void LogScreen(string title) => Debug.Log("GoogleAnalytics.LogScreen " + title);
}
