/*
 * Queues tracking request URIs built by Login and sends them one at a time from Update through
 * Http.DownloadStringAsync. The queue lives in static fields that every instance shares.
 * Initialize must run first, since Load creates the list that Update and Login use, and a repeated
 * call does nothing. A failed send is re-queued at the back, and all sending pauses for
 * FailedWaitTimeInterval seconds of unscaled time. On quit, unsent requests, including the one in
 * flight, are written one per line to a file under persistentDataPath, and the next Initialize
 * reads them back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Exception = System.Exception;
using UnityUtilities;
using UnityUtilities.Diagnostics;

public class AeTracker : MonoBehaviour
{
    /// <summary>
    /// File name under Application.persistentDataPath that Save and Load use to carry the queue
    /// across runs, one URI per line.
    /// </summary>
    const string SavedPath = "__trackingdata";

    const string ApiRoot = "http://tracking.example/v1";
    const string ReissueRoot = "http://tracking.example";
    const string LoginPath = "Login";
    const string UserInfoPath = "UserInfo";
    const string PayPath = "Pay";
    const string CoinItemPath = "CoinItem";
    const string PayReissuePath = "PayReissue";

    /// <summary>
    /// Seconds, counted down in Update with unscaled time, so the wait still expires while
    /// timeScale is zero.
    /// </summary>
    const int FailedWaitTimeInterval = 60;

    public const string OfficialStore = "OfficialStore";

    private static bool _initialized;
    /// <summary>
    /// Pending request URIs in send order; null until Load runs.
    /// </summary>
    private static List<string> _trackingCmdList;
    /// <summary>
    /// URI being sent right now, or null when nothing is in flight; Update starts a send only while
    /// this is null.
    /// </summary>
    private static string _currentTrackingCmd;
    private static string _version;
    /// <summary>
    /// Remaining pause after a failure; while it is positive, Update only counts it down.
    /// </summary>
    private static float _failedWaitTime;


    /// <summary>
    /// Starts as a no-op lambda rather than null.
    /// </summary>
    public static Action<string, string, int> OnPayReissue = (a, b, c) => { };

    public static void Initialize(string version)
    {
        if (_initialized)
        {
            return;
        }

        Load();
        // _version is read only when Login builds its URI, so the value passed here goes into
        // every login request queued after this call.
        _version = version;
        _initialized = true;
        Debugger.Debug("#### AeTracker initialized.");
    }

    void Awake()
    {
        // Keeps the sending loop running across scene loads.
        DontDestroyOnLoad(transform.gameObject);
    }

    void Update()
    {
        if (_failedWaitTime > 0)
        {
            _failedWaitTime -= Time.unscaledDeltaTime;
            return;
        }

        // Only one request is in flight at a time; the next is dequeued only after the current one
        // is answered.
        if (_currentTrackingCmd == null && _trackingCmdList.Count > 0)
        {
            _currentTrackingCmd = _trackingCmdList[0];
            _trackingCmdList.RemoveAt(0);

            // A null entry has already been removed from the list, so the next frame moves on to
            // the following command.
            if (_currentTrackingCmd != null)
            {
                Debugger.Debug(string.Format("#### Track {0}.", _currentTrackingCmd));
                Http.DownloadStringAsync(_currentTrackingCmd, OnTrackingDataSendCompleted);
            }
        }
    }

    void OnApplicationQuit()
    {
        Save();
    }

    void OnTrackingDataSendCompleted(Exception error, string content)
    {
        if (error == null)
        {
            Debugger.Debug("#### Track send successfully.");
            // Clearing the slot lets the next Update dequeue the following command.
            _currentTrackingCmd = null;
        }
        else
        {
            Debugger.Debug(string.Format("#### Track send failed by {0}.", error.Message));
            _failedWaitTime = FailedWaitTimeInterval;
            // A failed request goes to the back of the queue and sending pauses for 60 s.
            _trackingCmdList.Add(_currentTrackingCmd);
            _currentTrackingCmd = null;
        }
    }

    static void Save()
    {
        try
        {
            // A request still in flight is put back at the front so it is not lost.
            if (_currentTrackingCmd != null)
            {
                _trackingCmdList.Insert(0, _currentTrackingCmd);
            }
            // Each URI becomes one line, so a URI containing a line break would come back from
            // Load as two entries.
            File.WriteAllLines(Path.Combine(Application.persistentDataPath, SavedPath), _trackingCmdList.ToArray());
        }
        catch (Exception ex)
        {
            // Any failure is logged and swallowed, so a failed write loses the unsent queue
            // instead of interrupting the quit.
            Debugger.Debug(string.Format("#### Track data save failed by {0}.", ex.Message));
        }
    }

    static void Load()
    {
        try
        {
            string path = Path.Combine(Application.persistentDataPath, SavedPath);

            // With no saved file, as on a first run, the queue starts empty.
            if (!File.Exists(path))
            {
                _trackingCmdList = new List<string>();
                return;
            }

            var lines = File.ReadAllLines(path);
            _trackingCmdList = new List<string>(lines);
        }
        catch (Exception ex)
        {
            // A read failure also falls back to an empty queue, so Update and Login always have a
            // list after Load.
            _trackingCmdList = new List<string>();
            Debugger.Debug(string.Format("#### Track data load failed by {0}.", ex.Message));
        }
    }

    public static void Login(string referrer)
    {
        string parameters;
        string uri;
        // Parameters are added in this order and passed to TrackingParameter.Build, whose result
        // becomes the query string.
        var list = new List<TrackingParameter>();

        list.Add(new TrackingParameter("AccountType", "guest"));
        list.Add(new TrackingParameter("AccountName", string.Empty));
        list.Add(new TrackingParameter("Country", EnvironmentInfo.TwoLetterISORegionName));
        list.Add(new TrackingParameter("Lang", EnvironmentInfo.LanguageName));
        list.Add(new TrackingParameter("Brand", SystemInfo.deviceModel));
        list.Add(new TrackingParameter("OsVersion", SystemInfo.operatingSystem));
        // For example, a 1920 by 1080 screen gives "1920x1080".
        list.Add(new TrackingParameter("Resolution", string.Format("{0}x{1}", Screen.currentResolution.width, Screen.currentResolution.height)));
        list.Add(new TrackingParameter("Version", _version));
        list.Add(new TrackingParameter("UserName", "guest"));
        list.Add(new TrackingParameter("ChannelId", referrer));

        parameters = TrackingParameter.Build(list);
        // Gives ApiRoot/Login?<parameters>.
        uri = string.Format("{0}/{1}?{2}", ApiRoot, LoginPath, parameters);

        var installReferrer = UnityUtilities.PackageManager.GetInstallReferrer();
        if (!string.IsNullOrEmpty(installReferrer))
        {
            // The install referrer string is appended unchanged after '&' as more query text.
            uri = uri + "&" + installReferrer;
        }
        // Login only queues the URI: Update sends it on a later frame, and Save persists it if the
        // app quits first.
        _trackingCmdList.Add(uri);

        Debugger.Debug("this is trackingCmd" + uri);
    }
}
