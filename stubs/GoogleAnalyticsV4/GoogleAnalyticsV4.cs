// Stand-in for the Google Analytics v4 plugin component (global GoogleAnalyticsV4): every call is
// accepted and nothing is sent or logged (LogException logs nothing: the game forwards every logged
// error back into it).
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public void StartSession()
    {
    }

    public void DispatchHits()
    {
    }

    public void LogScreen(string title)
    {
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
    }

    public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode)
    {
    }

    public void LogItem(string transID, string name, string sku, string category, double price, long quantity, string currencyCode)
    {
    }

    public void LogSocial(string socialNetwork, string socialAction, string socialTarget)
    {
    }

    public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
    {
    }

    public void LogException(string exceptionDescription, bool isFatal)
    {
    }
}
