// Stand-in for the Flurry SDK (FlurryAgent): logs what it is told.
using UnityEngine;

public class FlurryAgent
{
    public static FlurryAgent Instance { get; } = new FlurryAgent();

    public void onStartSession(string apiKey)
    {
        Debug.Log("[flurry] onStartSession " + apiKey);
    }

    public void onEndSession()
    {
        Debug.Log("[flurry] onEndSession");
    }

    public void logEvent(string eventId)
    {
        Debug.Log("[flurry] logEvent " + eventId);
    }
}
