using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The credit store: a paid pack goes to billing, and credits come only when the market answers paid.
/// </summary>
public class StoreTests : EngineTest
{
    MenuManager _Menu;
    BuyCreditsPage _Store;

    static T Child<T>(Component parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    // The first scene's Database and strings, then a menu with the store: a free pack and one of 20000 credits.
    void OpenStore()
    {
        new GameObject("Database").AddComponent<Database>();
        new GameObject("Strings").AddComponent<TextManager>();
        var go = new GameObject("Menu");
        go.SetActive(false);
        _Menu = go.AddComponent<MenuManager>();
        _Store = Child<BuyCreditsPage>(_Menu, "Store");
        _Store.QuitDialog = Child<Dialog>(_Menu, "QuitDialog");
        _Store.SlotsPanel = new GameObject("Packages").transform;
        var prefab = EngineHost.NewPrefab("CreditsPackage").AddComponent<CreditsPackage>();
        prefab.Image = Child<Image>(prefab, "Image");
        prefab.Price = Child<Text>(prefab, "Price");
        prefab.Credits = Child<Text>(prefab, "Credits");
        prefab.Off = Child<Text>(prefab, "Off");
        prefab.FreeText = Child<Text>(prefab, "FreeText");
        _Store.CreditsPackagePrefab = prefab.gameObject;
        _Store.MoneyImages = new Sprite[1];
        _Store.Packages = new[]
        {
            new BuyCreditsPage.CreditsPackageInfo(),
            new BuyCreditsPage.CreditsPackageInfo { Price = 2000, PriceEn = 2, Credits = 20000 },
        };
        go.SetActive(true);
        EngineHost.Frame();
        _Menu.ShowPage(_Store);
    }

    [Fact]
    public void APaidPackIsCreditedOnlyWhenTheMarketAnswersPaid()
    {
        OpenStore();
        int credits = Database.Credits;
        _Store.SlotsPanel.GetChild(1).GetComponent<CreditsPackage>().Buy();
        EngineHost.Run(1);

        // Billing answers unpaid: nothing is granted, nothing refused or shown.
        Assert.Equal(credits, Database.Credits);
        Assert.Null(_Menu.TopDialog);
        Assert.True(Database.IsAdsEnable);

        Assert.True(SoomlaStore.CompletePurchase());
        Assert.Equal(credits + 20000, Database.Credits);
        Assert.False(Database.IsAdsEnable);

        // Credited once: the store balance was taken back and the credits saved.
        EngineHost.Reset();
        OpenStore();
        Assert.Equal(credits + 20000, Database.Credits);
    }
}
