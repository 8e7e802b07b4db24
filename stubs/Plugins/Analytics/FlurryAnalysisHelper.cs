// Stand-in for the Flurry helper (FlurryAnalysisHelper): the API key and whether a session is open.
public class FlurryAnalysisHelper
{
    public static FlurryAnalysisHelper Instance { get; } = new FlurryAnalysisHelper();

    public string FLURRY_API = "FLURRY_API_KEY";
    public bool IsOnSession;
}
