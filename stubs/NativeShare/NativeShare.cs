// Stand-in for the NativeShare plugin component (the device's share sheet): nothing is opened; the
// text of each share is recorded in SharedTexts.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    public List<string> SharedTexts = new List<string>();

    public void ShareTexture(bool isScreenShot, bool png, Texture2D texture, string filename, string text, string url, string subject)
    {
        SharedTexts.Add(text);
    }

    public void ShareScreenshotWithText(string text, string url, string subject)
    {
        SharedTexts.Add(text);
    }
}
