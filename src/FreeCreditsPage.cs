/*
 * Menu page that grants credits for a store purchase of one fixed package, plus an ad path that
 * only shows a notice. The first Show registers a purchase notifier with TapsellDeveloper, and
 * every Show asks whether a purchase of the package is still unconsumed. Both callbacks can start
 * the consume timer. Update polls that timer and issues a consumeProduct call, which reschedules
 * itself until the store reports success. _IsTapsellBusy is set before each asynchronous call and
 * cleared in its callback, and StartTapsell refuses to start while it is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Ads;
using Skill.Framework;

public class FreeCreditsPage : MenuPage
{
    public int MagnetScore = 100;
    public int TapsellScore = 100;
    public InfoDialog Info;
    private bool _Initialized = false;

    /// <summary>
    /// Awake copies the inspector scores into these, so changing MagnetScore or TapsellScore later
    /// at runtime does not change what is granted.
    /// </summary>
    private SafeInt _SafeMagnetScore;
    private SafeInt _SafeTapsellScore;

    private bool _IsTapsellBusy = false;
    private TimeWatch _MagnetLoadInterstitialTW;
    private TimeWatch _ConsumeTapsellProductTW;

    protected override void Awake()
    {
        base.Awake();

        _SafeMagnetScore = MagnetScore;
        _SafeTapsellScore = TapsellScore;
    }

    public override void Show()
    {
        base.Show();

        if (!_Initialized)
            Initialize();


        _IsTapsellBusy = true;


        TapsellDeveloper.Instance.isProductPurchasedAndNotConsumed(_Sku, (checkResponse, connected, purchaseId) =>
        {
            // Any unconsumed purchase of the package is consumed right away; credits are never
            // granted here, only in the purchase notifier.
            if (checkResponse && connected && !string.IsNullOrEmpty(purchaseId))
                _ConsumeTapsellProductTW.Begin(0);

            _IsTapsellBusy = false;
        });
    }


    private void Initialize()
    {
        _Initialized = true;

       
        _IsTapsellBusy = true;

        TapsellDeveloper.Instance.setPurchaseNotifier((sku, purchaseId) =>
        {
            // Purchases of other SKUs only clear the busy flag.
            if (_Sku == sku)
            {
                Database.Sell(_SafeTapsellScore.Value);
                Database.SaveGame();
                // A zero delay makes the very next Update issue the consume request.
                _ConsumeTapsellProductTW.Begin(0);
            }

            _IsTapsellBusy = false;
        });
    }

    protected override void Update()
    {
        base.Update();

		if(_MagnetLoadInterstitialTW.IsEnabledAndOver)
		{
			_MagnetLoadInterstitialTW.End();
		}


        if (_ConsumeTapsellProductTW.IsEnabledAndOver)
        {
            _ConsumeTapsellProductTW.End();

            _IsTapsellBusy = true;

            TapsellDeveloper.Instance.consumeProduct(_Sku, (consumed, connected) =>
            {
                // A connected but refused consume retries after 0.1 s and a missing connection
                // after 0.5 s; a successful consume schedules nothing.
                if (connected && !consumed)
                    _ConsumeTapsellProductTW.Begin(0.1f);

                if (!connected)
                    _ConsumeTapsellProductTW.Begin(0.5f);

                _IsTapsellBusy = false;
            });
        }
    }

    #region Magnet
    private void Magnet_RewardUnsuccessful()
    {
        Info.Show(TextManager.GetText("PlsCompleteScore"));
    }
    private void Magnet_RewardSuccessful()
    {
		_MagnetLoadInterstitialTW.Begin(0.1f);
    }
    private void Magnet_LoadFailed()
    {
    }
    private void Magnet_AdVerified()
    {
        Database.Sell(_SafeMagnetScore.Value);
        Database.SaveGame();
    }
    private void Magnet_AdNotVerified()
    {
        Info.Show(TextManager.GetText("PlsCompleteScore"));
    }
    #endregion

    public void StartMagnet()
    {
        Info.Show(TextManager.GetText("NoAdsAvailable"));
    }

    public void StartTapsell()
    {
        if (_IsTapsellBusy)
        {
            Info.Show(TextManager.GetText("PlsWaitAndTryAgain"));
        }
        else
        {
            TapsellDeveloper.Instance.setCurrentProduct(_Sku);
            TapsellDeveloper.Instance.startTapsell();
        }
    }


    #region Sku

    private static string _Sku = "ScorePackage";

    #endregion
}
