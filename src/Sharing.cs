/*
 * Shares a cover texture with localized text, link and subject through NativeShare, picking the
 * Persian or English texture by the current language. The component is fetched on first use, and
 * RequireComponent makes sure one is attached.
 */
using UnityEngine;

using Skill.Android;

[RequireComponent(typeof(NativeShare))]
public class Sharing : MonoBehaviour
{
    public Texture2D TextureFa;
    public Texture2D TextureEn;
    public string Filename = "EnemyNightmare_Cover";
    public bool png;
    public string TextKey;
    public string UrlKey;
    public string SubjectKey;

    private NativeShare _NativeShare;
    public void ShareGame()
    {
        if (_NativeShare == null)
            _NativeShare = GetComponent<NativeShare>();

        if (TextManager.MyInstance.Persian)
            _NativeShare.ShareTexture(false, png, TextureFa, Filename, TextManager.GetText(TextKey), TextManager.GetText(UrlKey), TextManager.GetText(SubjectKey));
        else
            _NativeShare.ShareTexture(false, png, TextureEn, Filename, TextManager.GetText(TextKey), TextManager.GetText(UrlKey), TextManager.GetText(SubjectKey));
    }
}
