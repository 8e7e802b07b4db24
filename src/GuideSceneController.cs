/*
 * Shows the guide scene for a fixed time and then moves on to the game scene. It records that the
 * guide was shown so the splash scene skips it on later launches. Pause and resume are passed to
 * the analytics and ad agents in the same way as the other scenes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GuideSceneController : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(Navigate());
    }


    /// <summary>
    /// Analytics sessions follow pause and resume only on Android and iPhone; the ad agent is told
    /// on every platform.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer)
            {
                FlurryAgent.Instance.onEndSession();
                FlurryAnalysisHelper.Instance.IsOnSession = false;
            }

            Supersonic.Agent.onPause();
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer)
            {
                FlurryAgent.Instance.onStartSession(FlurryAnalysisHelper.Instance.FLURRY_API);
                FlurryAnalysisHelper.Instance.IsOnSession = true;
            }

            Supersonic.Agent.onResume();
        }
    }

    private IEnumerator Navigate()
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 would hold the guide here.
        yield return new WaitForSeconds(15f);
        SharedModel.Instance.GuideShown = true;
        // GuideShown is saved before the scene loads, so SplashSceneController sends later
        // launches straight to birthplace.
        SharedModel.Instance.Save();
        SceneManager.LoadScene("birthplace");
    }
}
