/*
 * Before the splash sequence starts, the first splash image is swapped for a language-specific
 * texture. For Persian the list is cut down to that one image. Otherwise the English texture is
 * used at half its width and height percentages, and the other images stay.
 */
using Skill.Framework;
using Skill.Framework.UI;
using UnityEngine;

public class LocalizedSplash : SplashScreen
{
    public Texture2D Persian;
    public Texture2D English;

    protected override void Start()
    {
        if (Localization.Instance.SelectedLanguage.Name == "Persian")
        {
            var im = Images[0];
            im.Image = Persian;
            Images = new SplashImage[] {  im };
        }
        else
        {
            Images[0].Image = English;
            Images[0].HeightPercent *= 0.5f;
            Images[0].WidthPercent *= 0.5f;
        }

        base.Start();
    }
}
