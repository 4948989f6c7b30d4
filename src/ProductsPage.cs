/*
 * Shows one advertised game's image, with buttons to open its store page or play its video,
 * through the advertisement manager. Show creates the manager from a prefab when none exists and
 * calls Next, which advances to the next ad and rebuilds the image. LoadImage and OnDestroy go
 * through Dispose so only one texture and sprite are held.
 */
using Skill.Ads;
using UnityEngine;
using UnityEngine.UI;

public class ProductsPage : MenuPage
{
    public GameObject AdManagerPrefab;

    public Image GameImage;

    public Button Market;
    public Button Video;

    public GameObject NoProducts;

    Texture2D _Texture;
    Sprite _Sprite;

    public override void Show()
    {
        base.Show();

        if (AdvertisementManager.Instance == null)
        {
            Instantiate<GameObject>(AdManagerPrefab);
        }

        Next();


        if (GoogleAnalytics.Analytics != null)
        {
            GoogleAnalytics.Analytics.LogScreen("Products");
        }
    }

    void LoadImage()
    {
        if (AdvertisementManager.Instance.IsAvailable)
        {
            // Frees the previous ad's texture and sprite before loading new ones. If the new
            // texture is null, the image is left without a sprite.
            Dispose();

            Market.interactable = true;
            // Video can only be pressed when the current ad has a movie.
            Video.interactable = AdvertisementManager.Instance.HasMovie;

            _Texture = AdvertisementManager.Instance.GetGameImage();

            if (_Texture != null)
            {
                _Sprite = Sprite.Create(_Texture, new Rect(0, 0, _Texture.width, _Texture.height), new Vector2(0.5f, 0.5f));
            }

            GameImage.sprite = _Sprite;
            GameImage.enabled = true;

            NoProducts.SetActive(false);
        }
        else
        {
            NoProducts.SetActive(true);
            Market.interactable = false;
            Video.interactable = false;
            GameImage.enabled = false;
        }
    }

    public override void Hide()
    {
        base.Hide();

    }

    public void Next()
    {
        AdvertisementManager.Instance.Next();
        LoadImage();
    }

    public void ViewGameInMarket()
    {
        AdvertisementManager.Instance.OpenPage();
    }

    public void ViewVideo()
    {
        AdvertisementManager.Instance.PlayMovie();
    }

    protected override void OnDestroy()
    {
        Dispose();
        base.OnDestroy();
    }

    void Dispose()
    {
        if (_Sprite != null)
        {
            Destroy(_Sprite);
        }

        if (_Texture != null)
        {
            Destroy(_Texture);
        }

        _Sprite = null;
        _Texture = null;
    }

}
