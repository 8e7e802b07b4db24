// Stand-in for the Supersonic SDK (Supersonic.Agent): logs what it is told.
using UnityEngine;

public class Supersonic
{
    public static Supersonic Agent { get; } = new Supersonic();

    public void start()
    {
        Debug.Log("[supersonic] start");
    }

    public void reportAppStarted()
    {
        Debug.Log("[supersonic] reportAppStarted");
    }

    public void onPause()
    {
        Debug.Log("[supersonic] onPause");
    }

    public void onResume()
    {
        Debug.Log("[supersonic] onResume");
    }
}
