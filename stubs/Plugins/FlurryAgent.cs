// Stand-in for FlurryAgent (Flurry analytics): a session start is one line of the log.
using UnityEngine;

public class FlurryAgent
{
    public static readonly FlurryAgent Instance = new FlurryAgent();

    public void onStartSession(string apiKey)
    {
        Debug.Log("FlurryAgent.onStartSession " + apiKey);
    }
}
