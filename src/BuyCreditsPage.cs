/*
 * Shop page for in-game credits: lists the configured packages, sells paid ones through the
 * Database, and grants free credits for a rewarded ad or a Tapsell product. The selected language
 * picks the provider: Persian uses Tapsell, and other languages use AdMob rewarded video.
 * Initialize hooks the provider callbacks once, and those callbacks add credits and save the game.
 * Tapsell purchases must then be consumed through _ConsumeTapsellProductTW, which Update polls and
 * restarts until the consume call succeeds.
 */
using System;
using Skill.Framework;
using UnityEngine;
using UnityEngine.UI;

public class BuyCreditsPage : MenuPage {

    /// <summary>
    /// Inspector data for one package; a Price of zero marks the free ad package.
    /// </summary>
    [Serializable]
    public class CreditsPackageInfo {
        public string Name;
        public int Price;
        public int PriceEn;
        public int Credits;
        public int Off;
    }

    public GameObject CreditsPackagePrefab;
    public MenuPage FreePage;
    public Dialog QuitDialog;
    public Sprite FreeImage;
    public Sprite[] MoneyImages;
    public Transform SlotsPanel;
    public CreditsPackageInfo[] Packages;

    /// <summary>
    /// Inspector values that Awake copies into the SafeInt fields; changes made after Awake are not
    /// picked up.
    /// </summary>
    public int TapsellScore = 5000;
    public int AdmobScore = 400;

    CreditsPackage[] _PackageItems;
    /// <summary>
    /// Product id used for every Tapsell call on this page.
    /// </summary>
    static string _Sku = "ScorePackage200";
    bool _Initialized;
    SafeInt _SafeTapsellScore;
    SafeInt _SafeAdmobScore;
    /// <summary>
    /// Timer that schedules the next Tapsell consume attempt in Update.
    /// </summary>
    TimeWatch _ConsumeTapsellProductTW;
   

    public override void Show() {
        base.Show();
        if (_PackageItems == null) {
            bool en = Localization.Instance.SelectedLanguage.Name == "English";
            _PackageItems = new CreditsPackage[Packages.Length];
            for (int i = 0; i < Packages.Length; i++) {
                var g = Instantiate(CreditsPackagePrefab);
                g.transform.SetParent(SlotsPanel);
                _PackageItems[i] = g.GetComponent<CreditsPackage>();
                _PackageItems[i].Owner = this;
                // Paid packages take MoneyImages[i - 1], so the free package is expected at index
                // 0; for example, package 2 uses MoneyImages[1].
                _PackageItems[i].Image.sprite = Packages[i].Price == 0 ? FreeImage : MoneyImages[i - 1];

                if (Packages[i].Price == 0) {
                    _PackageItems[i].Price.text = TextManager.GetText("Free");
                    _PackageItems[i].FreeText.text = TextManager.GetText("Free");
                }
                else {
                    _PackageItems[i].FreeText.text = string.Empty;
                    // English shows PriceEn with the amount before the unit; other languages show
                    // Price with the unit first.
                    if (en) {
                        _PackageItems[i].Price.text = string.Format("{1} {0}", TextManager.GetText("MoneyUnit"), TextManager.GetText(Packages[i].PriceEn));
                    }
                    else {
                        _PackageItems[i].Price.text = string.Format("{0} {1}", TextManager.GetText("MoneyUnit"), TextManager.GetText(Packages[i].Price));
                    }
                }
                
                if (Packages[i].Credits == 0) {
                    // A credit amount of zero shows a placeholder instead of a number.
                    _PackageItems[i].Credits.text = "---";
                }
                else {
                    _PackageItems[i].Credits.text = TextManager.GetFormatedPrice(Packages[i].Credits);
                }
                if (Packages[i].Off == 0) {
                    _PackageItems[i].Off.text = string.Empty;
                }
                else {
                    // For example, an Off value of 20 gives "-20 OFF", built from localized parts.
                    _PackageItems[i].Off.text = string.Format("-{0} {1}", TextManager.GetText(Packages[i].Off), TextManager.GetText("OFF"));
                }
            }
        }

        if (!_Initialized) {
            Initialize();
        }
        if (Localization.Instance.SelectedLanguage.Name == "Persian") {
            // Picks up a Tapsell purchase that went through but was never consumed, and starts the
            // consume timer right away.
            Skill.Ads.TapsellDeveloper.Instance.isProductPurchasedAndNotConsumed(_Sku, (checkResponse, connected, purchaseId) =>
            {
                if (checkResponse && connected && !string.IsNullOrEmpty(purchaseId)) {
                    _ConsumeTapsellProductTW.Begin(0, false);
                }
            });
        }
        else if (!Skill.Ads.AdmobPlugin.Instance.IsRewardBasedVideo) {
            // Preloads an AdMob video so the free package is ready when tapped.
            Skill.Ads.AdmobPlugin.Instance.RequestRewardBasedVideo();
        }
    }

    public override void Hide() {
        base.Hide();
        Database.StopService();
    }

    public void Buy(CreditsPackage package) {
        // The package is found by its position, and that index also selects its info from
        // Packages.
        int index = Utility.IndexOf<CreditsPackage>(_PackageItems, package);
        if (index >= 0) {
            var info = Packages[index];
            if (info.Price == 0) {
                if (Localization.Instance.SelectedLanguage.Name == "Persian") {
                    StartTapsell();
                }
                else if (Skill.Ads.AdmobPlugin.Instance.IsRewardBasedVideo) {
                    Skill.Ads.AdmobPlugin.Instance.ShowRewardBasedVideo();
                }
                else {
                    QuitDialog.Show(null, string.Empty, TextManager.GetText("NoAdsAvailable"));
                }
            }
            else {
                // When AndroidUtil.CheckLP returns true, the paid purchase is refused and a
                // message is shown.
                if (Skill.Android.AndroidUtil.Instance.CheckLP()) {
                    QuitDialog.Show(null, string.Empty, TextManager.GetText("SusTD"));
                    return;
                }
                // Paid packages are bought by Price, even when the English PriceEn is what the
                // player saw.
                Database.BuyPackage(info.Price);
            }
        }
    }

    private void Quit() {
        Application.Quit();
    }

    protected override void Awake() {
        base.Awake();
        _SafeTapsellScore = TapsellScore;
        _SafeAdmobScore = AdmobScore;
    }

    void Initialize() {
        _Initialized = true;
        if (Localization.Instance.SelectedLanguage.Name == "Persian") {
            // When the notified product is this page's product, the notifier credits the Tapsell
            // reward, saves the game and then starts the consume attempts.
            Skill.Ads.TapsellDeveloper.Instance.setPurchaseNotifier((sku, purchaseId) => {
                if (_Sku == sku) {
                    Database.Sell(_SafeTapsellScore.Value);
                    Database.SaveGame();
                    _ConsumeTapsellProductTW.Begin(0, false);
                }
            });
        }
        else {
            Skill.Ads.AdmobPlugin.Instance.OnRewardAdClosed += Instance_OnRewardAdClosed;
            Skill.Ads.AdmobPlugin.Instance.OnRewardAdFailedToLoad += Instance_OnRewardAdFailedToLoad;
            Skill.Ads.AdmobPlugin.Instance.OnRewardAdRewarded += Instance_OnRewardAdRewarded;
        }
    }

    void Instance_OnRewardAdFailedToLoad(object sender, System.EventArgs e) {
        // A failed load requests a new video right away.
        Skill.Ads.AdmobPlugin.Instance.RequestRewardBasedVideo();
    }

    void Instance_OnRewardAdRewarded(object sender, GoogleMobileAds.Api.Reward e) {
        // Credits the AdMob reward, saves the game and then preloads the next video.
        Database.Sell(_SafeAdmobScore.Value);
        Database.SaveGame();
        Skill.Ads.AdmobPlugin.Instance.RequestRewardBasedVideo();
    }

    void Instance_OnRewardAdClosed(object sender, System.EventArgs e) {
        // The message is shown on every close, whether or not a reward was granted.
        QuitDialog.Show(null, string.Empty, TextManager.GetText("PlsCompleteScore"));
        if (!Skill.Ads.AdmobPlugin.Instance.IsRewardBasedVideo) {
            Skill.Ads.AdmobPlugin.Instance.RequestRewardBasedVideo();
        }
    }

    protected override void Update() {
        base.Update();
        // Each consume attempt runs once, when the timer expires; the callback schedules another
        // attempt only on failure.
        if (_ConsumeTapsellProductTW.IsEnabledAndOver) {
            _ConsumeTapsellProductTW.End();
            Skill.Ads.TapsellDeveloper.Instance.consumeProduct(_Sku, (consumed, connected) => {
                if (connected && !consumed) {
                    // A connected but unconsumed result retries after 0.1; no connection waits 0.5
                    // before retrying; success lets the loop stop.
                    _ConsumeTapsellProductTW.Begin(0.1f, false);
                }
                if (!connected) {
                    _ConsumeTapsellProductTW.Begin(0.5f, false);
                }
            });
        }
    }

    public void StartTapsell() {
        // The product must be set before Tapsell is started.
        Skill.Ads.TapsellDeveloper.Instance.setCurrentProduct(_Sku);
        Skill.Ads.TapsellDeveloper.Instance.startTapsell();
    }
}
