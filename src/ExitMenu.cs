/*
 * Exit screen that shows an advertised game for Delay seconds, then quits the app. Awake creates
 * an AdvertisementManager if none exists. If an ad is available, Start fills the image, title and
 * description from it and starts the timer. Otherwise Start blacks out the image and starts a
 * zero-length timer, so the app quits on the first Update that finds it over. Update drives the
 * exit fill from the timer, and OpenPage opens the advertised game's page.
 */
using Skill.Framework;
using UnityEngine;
using UnityEngine.UI;

public class ExitMenu : MonoBehaviour
{
    public float Delay = 3f;
    public Image Image;
    public Text GameTitle, GameDescription;
    public Image ExitFill;

    private TimeWatch _DelayTW;

    private void Awake()
    {
        if (Skill.Ads.AdvertisementManager.Instance == null)
        {
            GameObject obj = new GameObject("AdvertisementManager");
            obj.AddComponent<Skill.Ads.AdvertisementManager>();
        }
    }

    private void Start()
    {
        if (Skill.Ads.AdvertisementManager.Instance != null)
        {
            if (Skill.Ads.AdvertisementManager.Instance.IsAvailable)
            {
                var tex = Skill.Ads.AdvertisementManager.Instance.GetGameImage();
                if (tex != null)
                {
                    // The sprite covers the whole texture, with its pivot at the center.
                    Sprite spr = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                    Image.sprite = spr;
                }
                if (GameTitle != null)
                {
                    GameTitle.text = Skill.Ads.AdvertisementManager.Instance.GameTitle;
                }
                if (GameDescription != null)
                {
                    GameDescription.text = Skill.Ads.AdvertisementManager.Instance.GameDescription;
                }
                _DelayTW.Begin(Delay, false);
            }
            else
            {
                FastExit();
            }
        }
        else
        {
            FastExit();
        }
    }

    private void FastExit()
    {
        _DelayTW.Begin(0, false);
        Image.color = Color.black;
    }

    private void Update()
    {
        if (_DelayTW.IsEnabledAndOver)
        {
            // Ending the timer first keeps later frames from requesting Quit again.
            _DelayTW.End();
            Application.Quit();
        }

        // The fill follows the timer's progress every frame.
        ExitFill.fillAmount = _DelayTW.Percent;
    }

    public void OpenPage()
    {
        // Opens the page only when a manager exists and has an ad available.
        if (Skill.Ads.AdvertisementManager.Instance != null && Skill.Ads.AdvertisementManager.Instance.IsAvailable)
        {
            Skill.Ads.AdvertisementManager.Instance.OpenPage();
        }
    }
}
