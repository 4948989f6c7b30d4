// Stand-in for the NativeShare plugin component (the device's share sheet): nothing is opened; each
// share (subject, text and link) is recorded in Shared, which the host prints.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    public static readonly List<string> Shared = new List<string>();

    public void ShareTexture(bool isScreenShot, bool png, Texture2D texture, string filename, string text, string url, string subject)
    {
        Shared.Add(subject + ": " + text + " " + url);
    }

    public void ShareScreenshotWithText(string text, string url, string subject)
    {
        Shared.Add(subject + ": " + text + " " + url);
    }
}
