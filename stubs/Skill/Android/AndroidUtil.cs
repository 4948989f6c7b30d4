// Stand-in for the device wrapper Skill.Android.AndroidUtil (market pages, rate page, e-mail, package
// and login checks, the cracking-tool check): nothing is opened; each request is recorded in Calls
// (a mail with its address, subject and body), which the host prints.
// The device is clean (CheckLP false), no package is installed, no market login.
using System.Collections.Generic;

namespace Skill.Android
{
    public class AndroidUtil
    {
        public enum MarketType
        {
            Bazzar,
            Myket,
            Cando,
            IranApps,
            Jhoobin,
            GooglePlay
        }

        public static readonly AndroidUtil Instance = new AndroidUtil();

        public MarketType Market { get; set; } = MarketType.GooglePlay;
        public readonly List<string> Calls = new List<string>();

        public static void EmailUs(string to, string subject, string body)
        {
            Instance.Calls.Add("EmailUs " + to + "\nSubject: " + subject + "\n" + body);
        }

        public bool CheckLP()
        {
            return false;
        }

        public bool PackageExists(string packageName)
        {
            return false;
        }

        public void InitLoginCheckService()
        {
        }

        public void ReleaseLoginCheckService()
        {
        }

        public bool IsBazzarLoggedIn()
        {
            return false;
        }

        public void OpenRatePage()
        {
            Calls.Add("OpenRatePage");
        }

        public void OpenPage(string packageName)
        {
            Calls.Add("OpenPage " + packageName);
        }

        public void OpenPageGlobal(string packageName)
        {
            Calls.Add("OpenPageGlobal " + packageName);
        }

        public void OpenDeveloperPage(string developerName)
        {
            Calls.Add("OpenDeveloperPage " + developerName);
        }
    }
}
