/*
 * Keeps one persistent object that starts an analytics session and reports Unity log errors and
 * exceptions as exception hits. Exceptions are sent as fatal with their stack trace, and errors as
 * non-fatal with the message only. Later duplicates destroy themselves.
 */
using Skill.Framework;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics Instance { get; private set; }

    public static GoogleAnalyticsV4 Analytics
    {
        get { return GoogleAnalyticsV4.instance; }
    }

    void Awake()
    {
        if (Instance != null)
            Destroy(gameObject);
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            // Only the kept instance subscribes, so each log message is reported by one object.
            Application.logMessageReceived += Application_logMessageReceived;
        }
    }

    void Application_logMessageReceived(string condition, string stackTrace, LogType type)
    {
        if (GoogleAnalyticsV4.instance != null)
        {
            if (type == LogType.Error)
                GoogleAnalyticsV4.instance.LogException("condition: " + condition, false);
            else if (type == LogType.Exception)
                GoogleAnalyticsV4.instance.LogException("condition: " + condition + "\nstackTrace: " + stackTrace, true);
        }
    }

    void OnDestroy()
    {
        // Only the current instance clears the static, so a destroyed duplicate leaves it set.
        if (Instance == this)
            Instance = null;
    }

    void Start()
    {
        if (GoogleAnalyticsV4.instance != null)
            GoogleAnalyticsV4.instance.StartSession();
    }

    public static void DispatchHits()
    {
        if (GoogleAnalyticsV4.instance != null)
            Analytics.DispatchHits();
    } 
}
