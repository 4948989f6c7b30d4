using Skill.Ads;
using Soomla.Store;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Skill.Framework;
using Skill.Framework.IO;
using Utility = Skill.Framework.Utility;
#pragma warning disable 252, 253
/// <summary>
/// نگهدارنده کلیه اطلاعات مورد نیاز بازی
/// </summary>
/// <remarks>
/// در این فایل کلیه اطلاعات مورد نیاز بازی نگهداری می شود همچنین 
/// رویداد های بین افزونه گوگل آنالیتیک و بازی اینجا صدا زده خواهد شد
/// </remarks>
public class Database : MonoBehaviour
{
    #region Fields

    private const string RequestCloudID = "RQCLOUD";
    private const string DefaultProfileId = "Default";
    private const string SaveKey = "KEY_SAVE";

    /// <summary>
    /// Stores all of items of game.
    /// </summary>
    private ItemData[][] _Items;
    private GoogleCloudSaveManager _CloudSaveManager;
    private SafeLong _XP;

    /// <summary>
    /// تنظیمات مربوط به قیمت ارتقای سلاح آرماتور
    /// </summary>
    public ArmorPriceData _ArmorPriceData;
    /// <summary>
    /// تنظیمات مربوط به قیمت ارتقای کال کردن بمب هوایی
    /// </summary>
    public MortarPriceData _MortarPriceData;
    /// <summary>
    /// تنظیمات مربوط به قیمت ارتقای کال کردن نارنجک
    /// </summary>
    public GrenadePriceData _GrenadePriceData;
    /// <summary>
    /// تنظیمات مربوط به قیمت ارتقای تغییر شخصیت
    /// </summary>
    public ChangeCharacterPriceData _ChangeCharacterPrice;

    private bool _ServiceStarted;
    private string _Payload;
    private SaveGame _Save;
    private static bool _CloadLoaded;
    #endregion


    #region Proccess
    /// <summary>
    /// دسترسی به منبع اطلاعات
    /// </summary>
    public static Database Instance { get; private set; }
    /// <summary>
    /// شماره آخرین مرحله با توجه به بیلد مورد استفاده
    /// </summary>
    public static int MaxLevelId
    {
        get
        {
            if (UnityEngine.Debug.isDebugBuild)
                //ایجاد امکان دسترسی به تمام مرحله ها برای تست برنامه
                return 5;
            else
                //دسترسی برای مرحله های غیر از مرحله آزمایشی
                return 4;
        }
    }
    /// <summary>
    /// درخواست ذخیره بازی در کلود
    /// </summary>
    public static bool RequestCloudSave
    {
        get
        {
            if (PlayerPrefs.HasKey(RequestCloudID))
                return PlayerPrefs.GetInt(RequestCloudID) > 0;
            return false;
        }
        set
        {
            // The value is stored as an int in PlayerPrefs and saved at once, so the choice
            // survives a restart.
            PlayerPrefs.SetInt(RequestCloudID, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// نمایش صفحه راهنما و امتیاز ها
    /// </summary>
    public void ShowLeaderboardUI()
    {
        if (_CloudSaveManager != null)
        {
            // When the user is not signed in, sign-in is started unless it is already in progress.
            if (_CloudSaveManager.Authenticated)
                _CloudSaveManager.PostToLeaderboardAndShow(Database.Profile.Xp.Value); //ارسال امتیاز به سرور و نمایان کردن جدول
            else if (!_CloudSaveManager.Authenticating)
            {
                _CloudSaveManager.Authenticate();
            }
        }
    }
    /// <summary>
    /// فراخوانی اطلاعاتی که باید در ابتدای شروع بازی لود شوند
    /// </summary>
    void Awake()
    {
        // This is a singleton kept across scene loads. A second copy destroys itself before
        // touching any state, so the catalogue and the save are loaded only once.
        if (Database.Instance != null)
        {
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            Database.Instance = this;
            _CloudSaveManager = new GoogleCloudSaveManager();
            GameObject.DontDestroyOnLoad(this.gameObject);
            // The catalogue must be sorted into _Items before anything that looks items up by
            // type.
            Relink();
            LoadGame();
        }
    }

    void StartService()
    {
        if (_ServiceStarted == false)
        {
            SoomlaStore.StartIabServiceInBg();
            _ServiceStarted = true;
        }
    }

    /// <summary>
    /// Called from OnDestroy, so it relies on Instance still being set at that point.
    /// </summary>
    public static void StopService()
    {
        if (Instance._ServiceStarted)
        {
            SoomlaStore.StopIabServiceInBg();
            Instance._ServiceStarted = false;
        }
    }

    void OnDestroy()
    {
        StopService();
    }

    /// <summary>
    /// مقدار دهیه اولیه یوزر
    /// زیر نظر گرفتن رویدادهای مربوط به خرید
    /// شروع سرویس گوگل پلی
    /// راه اندازی افزونه گوگل آنالیتیک
    /// </summary>
    void Start()
    {
        _Payload = SystemInfo.deviceUniqueIdentifier;
        StoreEvents.OnMarketPurchase += new Action<PurchasableVirtualItem, string, Dictionary<string, string>>(OnMarketPurchase);
        StoreEvents.OnSoomlaStoreInitialized += new StoreEvents.Action(OnSoomlaStoreInitialized);
        StoreEvents.OnCurrencyBalanceChanged += new Action<VirtualCurrency, int, int>(OnCurrencyBalanceChanged);
        SoomlaStore.Initialize(new StoreAssets()); //Define Store Assets
    }

    public static void InitializeGooglePlay()
    {
        if (RequestCloudSave && Instance != null && Instance._CloudSaveManager != null)
            Database.Instance._CloudSaveManager.Initialize();
    }

    /// <summary>
    /// Applies any credit balance left in the store inventory once the store is ready, so a
    /// purchase that completed while the game was not running is still credited.
    /// </summary>
    public void OnSoomlaStoreInitialized()
    {
        ApplyCreditsChanges();
    }

    private void OnMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
        try
        {
            ApplyCreditsChanges();

            if (GoogleAnalytics.Analytics != null) //If Not Edited From Editor
                GoogleAnalytics.Analytics.LogTransaction(pvi.ItemId, "Score Package", StoreAssets.GetRevenue(pvi.ItemId), 0, 0, TextManager.CurrencyCode);
        }
        catch (Exception E)
        {
            Debug.LogError(E.Message);
        }
    }

    private void OnCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
    {
        // Only a positive balance of the credit currency triggers the transfer; the TakeItem call
        // in ApplyCreditsChanges also raises this event with a zero balance, and that is ignored
        // here.
        if (virtualCurrency.ItemId == StoreAssets.ONECREDIT_VC.ItemId && balance > 0)
        {
            ApplyCreditsChanges();
        }
    }

    /// <summary>
    /// Credits are granted once per pending balance: they are added to the profile, ads are turned
    /// off and the save is written before the store currency is taken back, so a crash between
    /// those steps re-applies the balance on the next call rather than losing it. With a balance of
    /// 20000, the profile gains 20000 and the store balance returns to 0.
    /// </summary>
    internal void ApplyCreditsChanges()
    {
        int balance = StoreInventory.GetItemBalance(StoreAssets.ONECREDIT_VC.ItemId);
        if (balance > 0)
        {
            Sell(balance);
            DisableAds();
            SaveGame();
            // Taking the whole balance keeps the store currency at zero between purchases, which
            // is what lets the balance check above tell a new purchase from one already applied.
            StoreInventory.TakeItem(StoreAssets.ONECREDIT_VC.ItemId, balance);
        }
    }

    private static void BuyPackage(string itemId)
    {
        // Debug builds grant credits directly without going through the store. Release builds
        // start the in-app billing service and buy through it, using the device id as the payload.
        if (Instance != null)
            if (UnityEngine.Debug.isDebugBuild)
                switch (itemId)
                {
                    case "CreditPackHalf_Id":
                        Sell(10000);
                        break;
                    case "CreditPack1_Id":
                        Sell(20000);
                        break;
                    case "CreditPack2_Id":
                        Sell(85000);
                        break;
                    case "CreditPack3_Id":
                        Sell(250000);
                        break;
                    case "CreditPack4_Id":
                        Sell(640000);
                        break;
                    case "CreditPack5_Id":
                        Sell(2000000);
                        break;
                }
            else
            {
                Instance.StartService();
                StoreInventory.BuyItem(itemId, Instance._Payload);
            };
    }

    /// <summary>
    /// The price is matched against the revenue values in GetRevenue. An unknown price falls back
    /// to pack 1.
    /// </summary>
    public static void BuyPackage(int price)
    {
        switch (price)
        {
            case 1000:
                BuyPackage(StoreAssets.CreditPackHalf_VCP.ItemId);
                break;
            case 2000:
                BuyPackage(StoreAssets.CreditPack1_VCP.ItemId);
                break;
            case 5000:
                BuyPackage(StoreAssets.CreditPack2_VCP.ItemId);
                break;
            case 10000:
                BuyPackage(StoreAssets.CreditPack3_VCP.ItemId);
                break;
            case 20000:
                BuyPackage(StoreAssets.CreditPack4_VCP.ItemId);
                break;
            case 50000:
                BuyPackage(StoreAssets.CreditPack5_VCP.ItemId);
                break;
            default:
                BuyPackage(StoreAssets.CreditPack1_VCP.ItemId);
                break;
        }
    }

    /// <summary>
    /// اطلاعات مربوط به قیمت گذاری سلاح ارماتور
    /// </summary>
    public static ArmorPriceData ArmorPrice { get { return Instance._ArmorPriceData; } }
    /// <summary>
    /// اطلاعات مربوط به قیمت گذاری کال کردن بمب هوایی
    /// </summary>
    public static MortarPriceData MortarPrice { get { return Instance._MortarPriceData; } }
    /// <summary>
    /// اطلاعات مربوط به قیمت گذاری کال کردن نارنجک
    /// </summary>
    public static GrenadePriceData GrenadePrice { get { return Instance._GrenadePriceData; } }
    /// <summary>
    /// اطلاعات مربوط به قیمت گذاری تغییر شخصیت
    /// </summary>
    public static ChangeCharacterPriceData ChangeCharacterPrice { get { return Instance._ChangeCharacterPrice; } }

    /// <summary>
    /// کنترل فعال بودن سلاح ارماتور
    /// </summary>
    /// <returns>این متد مقدار بولین مربوط به فعال بودن سلاح ارماتور را بر می گرداند</returns>
    public static bool IsArmorUnlocked()
    {
        return GetArmorState().Bought || Statics.GetXpLevel(Database.Xp) >= Database.Instance._ArmorPriceData.UnlockXp;
    }
    /// <summary>
    /// کنترل فعال بودن سلاح کال کردن بمب هوایی
    /// </summary>
    /// <returns>این متد مقدار بولین مربوط به فعال بودن سلاح بمب هوایی را بر می گرداند</returns>
    public static bool IsMortarUnlocked()
    {
        return GetMortarState().Bought || Statics.GetXpLevel(Database.Xp) >= Database.Instance._MortarPriceData.UnlockXp;
    }
    /// <summary>
    /// کنترل فعال بودن سلاح تغییر شخصیت
    /// </summary>
    /// <returns>این متد مقدار بولین مربوط به فعال بودن سلاح تغییر شخصیت را بر می گرداند</returns>
    public static bool IsChangeCharacterUnlocked()
    {
        return GetChangeCharState().Bought || GetNumberOfUnlockCharacters() >= Instance._ChangeCharacterPrice.UnlockCharacter;
    }
    /// <summary>
    /// کنترل فعال بودن سلاح کال کردن نارنجک
    /// </summary>
    /// <returns>این متد مقدار بولین مربوط به فعال بودن سلاح نارنجک را بر می گرداند</returns>
    public static bool IsGrenadeUnlocked()
    {
        return GetGrenadeState().Bought || Statics.GetXpLevel(Database.Xp) >= Database.Instance._GrenadePriceData.UnlockXp;
    }

    /// <summary>
    /// محاسبه شخصیت هایی که در دسترس هستند
    /// </summary>
    /// <returns>تعداد شخصیت هایی که در دسترس هستند را با این متد محاسبه می کند</returns>
    private static int GetNumberOfUnlockCharacters()
    {
        int numUnLock = 0;
        IEnumerable<ItemData> characters = Database.GetItems(ItemType.Character);
        foreach (CharacterData c in characters)
        {
            if (c.Price == 0 || Database.IsBougth(c))
                numUnLock++;
        }
        return numUnLock;
    }

    /// <summary>
    /// کنترل کامنت شدن بازی
    /// </summary>
    /// <remarks>
    /// مشخص می کند که بازیکن به بازی امتیاز داده است یا خیر
    /// </remarks> 
    public static bool IsCommented
    {
        get { return Database.Profile.IsCommented; }
        set { Database.Profile.IsCommented = value; }
    }

    #endregion

    #region Main Methods
    /// <summary>
    /// Seprate type of items and store them into _Items.
    /// </summary>
    void Relink()
    {
        ItemData[] items = this.GetComponentsInChildren<ItemData>();
        List<AreaData> AreaCollection = new List<AreaData>();
        List<CharacterData> CharCollection = new List<CharacterData>();
        List<BoosterData> BoosterCollection = new List<BoosterData>();
        List<MissionData> MissionCollection = new List<MissionData>();

        foreach (ItemData item in items)
        {
            switch (item.Type)
            {
                case ItemType.Area:
                    AreaCollection.Add(item as AreaData);
                    break;
                case ItemType.Character:
                    CharCollection.Add(item as CharacterData);
                    break;
                case ItemType.Booster:
                    BoosterCollection.Add(item as BoosterData);
                    break;
                case ItemType.Mission:
                    MissionCollection.Add(item as MissionData);
                    break;
            }
        }
        // The outer index order is Area, Character, Booster, Mission. GetItemArray looks up by the
        // first element's Type, so an empty group can never be found and yields null.
        _Items = new ItemData[][] { AreaCollection.ToArray(), CharCollection.ToArray(), BoosterCollection.ToArray(), MissionCollection.ToArray() };

        // Only areas are sorted, by component name, so that next and previous follow name order.
        Utility.QuickSort<Component>(_Items[0], Utility.ComponentNameComparer.Instance);
    }
    /// <summary>
    /// Returns array of items based on given type.
    /// </summary>
    /// <param name="type">Type of items</param>
    private static ItemData[] GetItemArray(ItemType type)
    {
        for (int i = 0; i < Instance._Items.Length; i++)
        {
            if (Instance._Items[i].Length > 0 && Instance._Items[i][0].Type == type)
                return Instance._Items[i];
        }
        return null;
    }

    public static SaveGame.GrenadeUpgrade GetGrenadeState()
    {
        return Profile.Grenade;
    }
    public static void SetGrenadeState(SaveGame.GrenadeUpgrade state)
    {
        Profile.Grenade = state;
    }

    public static SaveGame.MortarUpgrade GetMortarState()
    {
        return Profile.Mortar;
    }
    public static void SetMortarState(SaveGame.MortarUpgrade state)
    {
        Profile.Mortar = state;
    }

    public static SaveGame.ArmorUpgrade GetArmorState()
    {
        return Profile.Armor;
    }
    public static void SetArmorState(SaveGame.ArmorUpgrade state)
    {
        Profile.Armor = state;
    }

    public static SaveGame.ChangeCharUpgrade GetChangeCharState()
    {
        return Profile.ChangeCharacter;
    }
    public static void SetChangeCharState(SaveGame.ChangeCharUpgrade state)
    {
        Profile.ChangeCharacter = state;
    }

    public static SaveGame.BoosterUpgrade GetBoosterState(int boosterId)
    {
        if (Profile.Boosters != null)
        {
            foreach (SaveGame.BoosterUpgrade B in Profile.Boosters)
                if (B.ItemId == boosterId)
                    return B;
        }
        return new SaveGame.BoosterUpgrade() { ItemId = boosterId, Level = 0 };
    }

    public static void UpdateBooster(int boosterId, int level)
    {
        SaveGame.BoosterUpgrade B = new SaveGame.BoosterUpgrade { ItemId = boosterId, Level = level };
        bool found = false;
        if (Profile.Boosters != null)
        {
            for (int i = 0; i < Profile.Boosters.Length; i++)
                if (Profile.Boosters[i].ItemId == boosterId)
                {
                    Profile.Boosters[i] = B;
                    found = true;
                    break;
                }

            if (!found)
            {
                SaveGame.BoosterUpgrade[] temp = Profile.Boosters;
                Utility.Array.Add(ref temp, B);
                Profile.Boosters = temp;
            }
        }
        else
        { Profile.Boosters = new SaveGame.BoosterUpgrade[] { B }; }

        SaveGame();
    }
    /// <summary>
    /// Returns count of items for given type.
    /// </summary>
    /// <param name="type">Type of items</param>
    public static int GetCount(ItemType type)
    {
        ItemData[] items = GetItemArray(type);
        if (items != null)
            return items.Length;
        return 0;
    }
    /// <summary>
    /// Returns list of items for given type.
    /// </summary>
    /// <param name="type">Type of items</param>
    public static IEnumerable<ItemData> GetItems(ItemType type)
    {
        ItemData[] items = GetItemArray(type);
        if (items != null) return items;
        return null;
    }
    /// <summary>
    /// Returns item by id and type.
    /// </summary>
    /// <param name="id">Id of item</param>
    /// <param name="type">Type of item</param>
    public static ItemData GetItem(int id, ItemType type)
    {
        ItemData[] items = GetItemArray(type);
        if (items != null)
            return GetItem(items, id);
        return null;
    }
    /// <summary>
    /// Return item with given id from list
    /// </summary>
    /// <param name="items">List of items</param>
    /// <param name="id">If of item you are looking for</param>
    private static ItemData GetItem(ItemData[] items, int id)
    {
        for (int i = 0; i < items.Length; i++)
            if (items[i].Id == id) return items[i];
        return null;
    }
    /// <summary>
    /// بارگذاری تمام اطلاعاتی که مربوط به پروفایل کاربر هستند
    /// </summary>
    /// <remarks>
    /// اگر مقدار ذخیره شده برای پروفایل کاربر وجوددنداشته باشد به صورت خودکار یک مقدار جدید با حالت پیشفرض ایجاد خواهد شد
    /// </remarks>
    private void LoadGame()
    {
        _Save = new SaveGame();
        try
        {
            Load(_Save);
        }
        catch (System.Exception E)
        {
            // A save that cannot be read is thrown away and replaced by a new default profile
            // rather than stopping startup.
            Debug.LogException(E);
            _Save = new SaveGame() { Profiles = null };
        }

        if (_Save.Profiles == null)
        {
            DefaultSaveGame(_Save);
            SaveGame(_Save);
        }

        // Repairs old or hand-edited saves. Negative credits or XP are flipped to positive and
        // missing arrays are filled in, so later code can index them without null checks. Selected
        // needs ten slots, one for each item type index, with -1 meaning nothing is chosen.
        foreach (var profile in _Save.Profiles)
        {
            if (profile.Credits < 0)
                profile.Credits *= -1;
            if (profile.Xp < 0)
                profile.Xp *= -1;
            if (profile.Bought == null)
                profile.Bought = new int[] { };
            if (profile.CompletedLevels == null)
                profile.CompletedLevels = new int[] { };
            if (profile.Selected == null)
                profile.Selected = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
            if (profile.Utilities == null)
                profile.Utilities = new bool[4];
            if (profile.Characters == null)
                profile.Characters = new SaveGame.Character[0];
            if (profile.Missions == null)
                profile.Missions = new int[0];
        }
        // _XP is the value used at run time. Profile.Xp and Xp2 are only its stored form and are
        // refreshed from it in SaveGame.
        _XP.FromDoubleInt(Profile.Xp, Profile.Xp2);
    }
    /// <summary>
    /// بارگذاری نسخه پشتیبان از پروفایل های ذخیره شده کاربر
    /// </summary>
    /// <param name="s">ارجاع اطلاعات ذخیره شده پروفایل های کاربر</param>
    /// <remarks>
    /// این قسمت ابتدا بررسی میکند که ذخیره اطلاعاتی از پروفایل کاربر در گذشته انجام شده است یا خیر
    /// </remarks>
    private static void Load(SaveGame s)
    {
        if (SecurePlayerPrefs.HasKey(SaveKey))
        {
            // The same DP asset selects the key for both loading and saving; a save written with
            // one key cannot be read with another.
            DP dp = Resources.Load<DP>("DP");
            if (dp != null)
            {
                PCSaveGame.LoadXmlFromPlayerPrefs(s, SaveKey, dp.P[dp.I]);
                // If the protected prefs report outside editing, the loaded data is replaced by a
                // single default profile.
                if (SecurePlayerPrefs.HasBeenEdited)
                {
                    Debug.LogWarning("save game modified outside of game");
                    DefaultSaveGame(s);
                }
            }
            else
            {
                PCSaveGame.LoadXmlFromPlayerPrefs(s, SaveKey, null);
            }
        }
    }
    /// <summary>
    /// تنظیم کلیه مقادیر پیشفرض در پروفایلی که تاکنون با هیچ دیتایی همراه نشده است
    /// کلیه اطلاعات موجود در کنترل گذاری و قیمت ها و فضای تبلیغی قبلی 
    /// در این فایل ریست خواهند شد و مقداری جدید خواهند گرفت
    /// </summary>
    /// <remarks>
    /// کلیه اطلاعاتی که در این فایل موجود است به صورت پیشفرض مقداردهیه خواهند شد
    /// از این اطلاعات برای اولین باری که بازی نصب خواهد شد استفاده میشود
    /// در کلیه مواردی که در هنگام بازی فایل ذخیره شده مفاد خواهد شد و یا اینکه کاربر اقدام به پاک کردن اطلاعات ذخیره شده کند
    /// در هنگامی که پیغامی مبنی بر اطلاعات مفاباستی در بازی به وجود آید
    /// </remarks>
    /// <param name="save"></param>
    private static void DefaultSaveGame(SaveGame save)
    {
        save.Profiles = new SaveGame.Profile[1];
        save.Profiles[0] = new SaveGame.Profile();
        Database.DefaultProfile(save.Profiles[0]);
        save.SelectedProfile = 0;
    }
    /// <summary>
    /// تنظیم کلیه مقادیر پیشفرض درون پروفایل کاربر
    /// </summary>
    /// <param name="profile">پروفایل مورد بررسی کاربر</param>
    /// <remarks>
    /// با کلیه واردات داده های بازیکن 
    /// دراین متد درون پروفایل جاری بازیکن تغییرات پیشفرض ایجاد میشود
    /// </remarks>
    private static void DefaultProfile(SaveGame.Profile profile)
    {
        // Version -1 marks a profile that has never been saved; the cloud merge treats a negative
        // cloud version as always mergeable.
        profile.Version = -1;
        profile.Id = DefaultProfileId;
        // A new profile starts with 1000 credits.
        profile.Credits = 1000;
        profile.Xp = 0;
        profile.Bought = new int[0];
        profile.CompletedLevels = new int[0];
        profile.Boosters = new SaveGame.BoosterUpgrade[] { };
        profile.AdDisable = false;
        profile.Armor = new SaveGame.ArmorUpgrade();
        profile.ChangeCharacter = new SaveGame.ChangeCharUpgrade();
        profile.Grenade = new SaveGame.GrenadeUpgrade();
        profile.IsCommented = false;
        profile.LastSaveTime = System.DateTime.Now.ToString();
        profile.Missions = new int[0];
        profile.Mortar = new SaveGame.MortarUpgrade();
        profile.Characters = new SaveGame.Character[0];

        profile.Selected = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
        profile.Utilities = new bool[4];
        profile.BestKill = 0;
        // DateTime.MinValue is the year 1, month 1, day 1 at midnight, which the SaveTime getter
        // turns back into a valid DateTime.
        DateTime D = DateTime.MinValue;
        profile.SaveTime = new SaveGame.Date()
        {
            Year = D.Year,
            Month = D.Month,
            Day = D.Day,
            Hour = D.Hour,
            Minute = D.Minute,
            Second = D.Second,
        };
    }
    /// <summary>
    /// ذخیره فایل بازی
    /// در پایان کلیه مراحلی که در شرایط مختلف بازی لازمه ذخیره اطلاعاتی بازیکن است
    /// ابتدا مقاوات جدید در حافظه داخلی سیستم ذخیره میشود
    /// </summary>
    /// <remarks>
    /// با میشود جهت به روزآوری اطلاعات مرتبط با کاربر استفاده گردد
    /// </remarks>
    public static void SaveGame()
    {
        //انجام ذخیره سازی اطلاعات خود ازطریف تنظیمات داخلی
        foreach (var profile in Database.Instance._Save.Profiles)
        {
            profile.LastSaveTime = System.DateTime.Now.ToString();
            profile.Version++;
        }
        // The long XP is split into two ints because the profile stores ints.
        int[] xp = Instance._XP.ToDoubleInt();
        Profile.Xp = xp[0];
        Profile.Xp2 = xp[1];
        SaveGame(Database.Instance._Save);
    }
    /// <summary>
    /// ذخیره فایل بازی در حافظه پرینترنتی گوگل پلی
    /// </summary>
    /// <remarks>
    /// جهت همکاری با بازیخانه مورد نظر جهت لود اطلاعاتی که در حساب یکریکنی کاربر وجو دخواهد داشت
    /// در نسخه های واقعی این متد به هر دلیلی فراخوانی می شود و اطلاعاتی که در حافظه مجازی موجود است با بخش سرور تطبیق داده خواهد شد
    /// </remarks>
    public static void SaveGoogle()
    {
        // Nothing is uploaded until a cloud load has been processed, so a fresh local profile
        // cannot overwrite a richer cloud save before the two have been merged.
        if (_CloadLoaded)
            if (RequestCloudSave && Database.Instance._CloudSaveManager != null)
            {
                SaveGame.Profile profile = Profile;
                if (Database.Instance._CloudSaveManager.Authenticated && profile != null)
                {
                    string saveDataString = PCSaveGame.SaveToXmlContent(profile);
                    Database.Instance._CloudSaveManager.SaveGame(saveDataString);
                    Database.Instance._CloudSaveManager.PostToLeaderboard(Database.Profile.Xp.Value);
                }
            }
    }
    /// <summary>
    /// Saves game state.
    /// </summary>
    private static void SaveGame(SaveGame s)
    {
        DP dp = Resources.Load<DP>("DP");
        if (dp != null)
        {
            PCSaveGame.SaveXmlToPlayerPrefs(s, SaveKey, dp.P[dp.I]);
        }
        else
        {
            PCSaveGame.SaveXmlToPlayerPrefs(s, SaveKey, null);
        }
    }
    /// <summary>
    /// اضافه کردن حساب کاربری جهت ذخیره سازی اطلاعاتی مربوط به کاربر جاری
    /// </summary>
    /// <remarks>
    /// این متد جلت ذخیره سازی اطلامات مربوط به کاربر جاری مورد استفاده قرار میگیرد
    /// با توجه به اینکه هر بازیکن می تواند با مشخصات بازی کن دیگری وارد بازی خود شود برای پیاده سازی این قابلیت از این متد استفاده میشود
    /// </remarks>
    private static SaveGame.Profile AddProfile()
    {
        List<SaveGame.Profile> list = new List<SaveGame.Profile>();
        if (Instance._Save.Profiles != null && Instance._Save.Profiles.Length > 0)
            list.AddRange(Instance._Save.Profiles);
        SaveGame.Profile newProfile = new SaveGame.Profile();
        DefaultProfile(newProfile);
        list.Add(newProfile);
        Instance._Save.Profiles = list.ToArray();
        return newProfile;
    }

    internal static void CloudLogin()
    {
        if (Instance._CloudSaveManager != null && Instance._CloudSaveManager.Authenticated)
        {
            string id = Instance._CloudSaveManager.GetUserId();
            // Switching happens only when the signed-in user differs from the current profile id.
            // The order of preference is a profile already tagged with this id, then the untagged
            // default profile, then a new profile. The chosen profile is then tagged with the id.
            if (!string.IsNullOrEmpty(id) && Profile.Id != id)
            {
                SaveGame.Profile Profile = null;
                for (int i = 0; i < Instance._Save.Profiles.Length; i++)
                {
                    if (Instance._Save.Profiles[i].Id == id)
                    {
                        Profile = Instance._Save.Profiles[i];
                        Instance._Save.SelectedProfile = i;
                        break;
                    }
                }

                if (Profile == null)
                {
                    for (int i = 0; i < Instance._Save.Profiles.Length; i++)
                    {
                        if (Instance._Save.Profiles[i].Id == DefaultProfileId)
                        {
                            Profile = Instance._Save.Profiles[i];
                            Instance._Save.SelectedProfile = i;
                            break;
                        }
                    }
                }

                if (Profile == null)
                {
                    Database.AddProfile();
                    Instance._Save.SelectedProfile = Instance._Save.Profiles.Length - 1;
                    Profile = Database.Profile;
                }

                // The cached XP must be reloaded from the newly selected profile before saving,
                // because SaveGame writes _XP back into the current profile.
                Instance._XP.FromDoubleInt(Database.Profile.Xp, Database.Profile.Xp2);
                Profile.Id = id;
                SaveGame();
            }
            Instance._CloudSaveManager.LoadFromCloud();
        }
    }

    internal static void ProcessCloudData(string loadedData)
    {
        // The flag is set before the empty check, so SaveGoogle is allowed to upload even when the
        // cloud held no save.
        _CloadLoaded = true;
        //*****************************
        // در این قسمت اطلاعات مربوط به بازیکن باز خوانی می شوند
        // سپس در اینجا بر روی امتیازی که باید به صورت تفکیک شده جمع آوری شوند عملیات قطعه کد زیر را انجام می دهد
        // امتیاز کسب شده را به 2 قسمت تفکیک کرده
        // از طریق نمونه های ذخیره شده در گوگل پلی سرویس مقدار امتیاز به بیشترین حالت ممکن تعمیم داده می شود
        //*****************************
        if (string.IsNullOrEmpty(loadedData))
            return;
        try
        {
            SaveGame.Profile cloudProfile = new SaveGame.Profile();
            Database.DefaultProfile(cloudProfile);
            PCSaveGame.LoadFromXmlContent(cloudProfile, loadedData);
            SaveGame.Profile localProfile = Database.Profile;
            // The cloud copy is merged only when its version is negative, as a freshly defaulted
            // profile's is, or newer than the local one. Every field is then merged by taking the
            // larger value, OR-ing flags, or forming a union of id lists, so a merge never lowers
            // any progress.
            if (cloudProfile.Version < 0 || cloudProfile.Version > localProfile.Version)//Server Profile Is New
            {
                // Version 3 locally against 7 from the cloud gives 7. A cloud version of -1 keeps
                // the local version.
                localProfile.Version = Mathf.Max(localProfile.Version, cloudProfile.Version);
                localProfile.Credits = Mathf.Max(cloudProfile.Credits.Value, localProfile.Credits.Value);
                SafeLong localXp = new SafeLong(), cloudXp = new SafeLong();
                localXp.FromDoubleInt(localProfile.Xp, localProfile.Xp2);
                cloudXp.FromDoubleInt(cloudProfile.Xp, cloudProfile.Xp2);
                int[] xp = null;
                // XP is held as two ints. Both halves are compared as one long value through
                // SafeLong so the whole larger total wins, rather than each half being maximised
                // on its own.
                if (localXp.Value < cloudXp.Value)
                {
                    xp = cloudXp.ToDoubleInt();
                }
                else
                {
                    xp = localXp.ToDoubleInt();
                }
                localProfile.Xp = xp[0];
                localProfile.Xp2 = xp[1];
                Database.Instance._XP.FromDoubleInt(localProfile.Xp, localProfile.Xp2);

                localProfile.BestKill = Mathf.Max(localProfile.BestKill, cloudProfile.BestKill);
                localProfile.AdDisable |= cloudProfile.AdDisable;
                localProfile.IsCommented |= cloudProfile.IsCommented;
                localProfile.Bought = Combine(localProfile.Bought, cloudProfile.Bought);
                localProfile.CompletedLevels = Combine(localProfile.CompletedLevels, cloudProfile.CompletedLevels);
                localProfile.Missions = Combine(localProfile.Missions, cloudProfile.Missions);
                localProfile.Rewards = Combine(localProfile.Rewards, cloudProfile.Rewards);

                //// بروز رسانی شخصیت ها
                List<SaveGame.Character> characters = new List<SaveGame.Character>();
                if (localProfile.Characters != null)
                    for (int i = 0; i < localProfile.Characters.Length; i++)
                        characters.Add(localProfile.Characters[i]);
                if (cloudProfile.Characters != null)
                    for (int i = 0; i < cloudProfile.Characters.Length; i++)
                        if (IndexOf(characters, cloudProfile.Characters[i].Id) < 0)
                            characters.Add(cloudProfile.Characters[i]);
                localProfile.Characters = characters.ToArray();

                if (cloudProfile.Characters != null && localProfile.Characters != null)
                    for (int i = 0; i < cloudProfile.Characters.Length; i++)
                        for (int j = 0; j < localProfile.Characters.Length; j++)
                            if (cloudProfile.Characters[i].Id == localProfile.Characters[j].Id)
                            {
                                localProfile.Characters[j].WPPowerLevel = Mathf.Max(localProfile.Characters[j].WPPowerLevel, cloudProfile.Characters[i].WPPowerLevel);
                                localProfile.Characters[j].WPRateOfFireLevel = Mathf.Max(localProfile.Characters[j].WPRateOfFireLevel, cloudProfile.Characters[i].WPRateOfFireLevel);
                                localProfile.Characters[j].WPClipSizeLevel = Mathf.Max(localProfile.Characters[j].WPClipSizeLevel, cloudProfile.Characters[i].WPClipSizeLevel);
                                localProfile.Characters[j].EnergyLevel = Mathf.Max(localProfile.Characters[j].EnergyLevel, cloudProfile.Characters[i].EnergyLevel);
                                // The entries are matched by character id. Each level takes the
                                // larger of the two, and the energy level is then capped at the
                                // catalogue MaxEnergy when the character is known.
                                localProfile.Characters[j].Energy = Mathf.Max(localProfile.Characters[j].Energy, cloudProfile.Characters[i].Energy);

                                CharacterData cd = GetItem(cloudProfile.Characters[i].Id, ItemType.Character) as CharacterData;
                                if (cd != null)
                                    localProfile.Characters[j].EnergyLevel = Mathf.Min(localProfile.Characters[j].EnergyLevel, cd.MaxEnergy);

                                break;
                            }

                if (cloudProfile.Boosters != null)
                {
                    if (localProfile.Boosters == null)
                        localProfile.Boosters = new SaveGame.BoosterUpgrade[0];
                    for (int c = 0; c < cloudProfile.Boosters.Length; c++)
                    {
                        bool found = false;
                        for (int i = 0; i < localProfile.Boosters.Length; i++)
                        {
                            if (cloudProfile.Boosters[c].ItemId == localProfile.Boosters[i].ItemId)
                            {
                                localProfile.Boosters[i].Level = Mathf.Max(localProfile.Boosters[i].Level, cloudProfile.Boosters[c].Level);
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            SaveGame.BoosterUpgrade[] temp = localProfile.Boosters;
                            Utility.Array.Add(ref temp, cloudProfile.Boosters[c]);
                            localProfile.Boosters = temp;
                        }
                    }
                }

                // A slot is filled from the cloud only when the local slot is -1, meaning nothing
                // is selected; a local choice is kept. This assumes both Selected arrays are at
                // least as long as the local one.
                for (int i = 0; i < localProfile.Selected.Length; i++)
                    if (localProfile.Selected[i] == -1 && cloudProfile.Selected[i] >= 0)
                        localProfile.Selected[i] = cloudProfile.Selected[i];

                // The upgrade values are copied out, changed and written back whole, which
                // suggests they are value types; changing a copy returned by the property alone
                // would not store anything.
                SaveGame.GrenadeUpgrade g = localProfile.Grenade;
                g.Bought |= cloudProfile.Grenade.Bought;
                g.PowerLevel = Mathf.Max(g.PowerLevel, cloudProfile.Grenade.PowerLevel);
                g.RechargeLevel = Mathf.Max(g.RechargeLevel, cloudProfile.Grenade.RechargeLevel);
                localProfile.Grenade = g;

                SaveGame.ChangeCharUpgrade c2 = localProfile.ChangeCharacter;
                c2.Bought |= cloudProfile.ChangeCharacter.Bought;
                c2.RechargeLevel = Mathf.Max(c2.RechargeLevel, cloudProfile.ChangeCharacter.RechargeLevel);
                localProfile.ChangeCharacter = c2;

                SaveGame.MortarUpgrade m = localProfile.Mortar;
                m.Bought |= cloudProfile.Mortar.Bought;
                m.PowerLevel = Mathf.Max(m.PowerLevel, cloudProfile.Mortar.PowerLevel);
                m.RechargeLevel = Mathf.Max(m.RechargeLevel, cloudProfile.Mortar.RechargeLevel);
                m.CountLevel = Mathf.Max(m.CountLevel, cloudProfile.Mortar.CountLevel);
                localProfile.Mortar = m;

                SaveGame.ArmorUpgrade a = localProfile.Armor;
                a.Bought |= cloudProfile.Armor.Bought;
                a.PowerLevel = Mathf.Max(a.PowerLevel, cloudProfile.Armor.PowerLevel);
                a.ReloadTimeLevel = Mathf.Max(a.ReloadTimeLevel, cloudProfile.Armor.ReloadTimeLevel);
                a.ScoreFactorLevel = Mathf.Max(a.ScoreFactorLevel, cloudProfile.Armor.ScoreFactorLevel);
                localProfile.Armor = a;
            }
        }
        catch (System.Exception E)
        {
            Debug.LogException(E);
        }
        // This runs even when the data is empty or the merge threw, so the start page always
        // leaves its loading state after a cloud load.
        if (StartPage.Instance != null)
        {
            StartPage.Instance.UpdateStartButton();
            StartPage.Instance.ShowLoadingPanel(false);
        }
    }

    private static int IndexOf(List<SaveGame.Character> characters, int id)
    {
        for (int i = 0; i < characters.Count; i++)
            if (characters[i].Id == id)
                return i;
        return -1;
    }
    /// <summary>
    /// زمانی که کاربر به بازی خود پرداخته است
    /// </summary>
    /// <remarks>
    /// این قسمت مشخص می کند که کاربر چه مدت به بازی کردن درگیر بوده است. این بخش می تواند مورد استفاده دو بی ها قرار بگیرد
    /// برای کلیه کاربرانی که اقدام به شروع بازی خواهند کرد
    /// شرطببندی انجام خواهد شد که آیا او مدت زمان زیادی بازی کنان را ادامه خواهند داد یا خیر
    /// </remarks>
    public static System.TimeSpan TotalTimePlayed { get { return new System.TimeSpan(0, 0, 0, 0); } }
    /// <summary>
    /// زمان آخرین بار ذخیره سازی بازی 
    /// </summary>
    public static System.DateTime LastSavedTime
    {
        get
        {
            DateTime d;
            if (!string.IsNullOrEmpty(Profile.LastSaveTime) && DateTime.TryParse(Database.Profile.LastSaveTime, out d))
                return d;
            return System.DateTime.Now;
        }
    }
    /// <summary>
    /// نشان دهنده آن است که بازیکن اقدام به لاگین بازی درگوگل پلی سرویس می کند
    /// </summary>
    /// <remarks>
    /// آیا مقدار بولین بودن لاگین درگوگل پلی سرویس در حال انجام است یا خیر  
    /// </remarks>
    public static bool Authenticating
    {
        get
        {
            if (Instance != null && Instance._CloudSaveManager != null)
            {
                return Instance._CloudSaveManager.Authenticating;
            }
            return false;
        }
    }
    /// <summary>
    /// نشان میدهد که کاربر اقدام به لاگین در گوگل پلی سرویس با موفقیت کرده یا خیر
    /// </summary>
    /// <remarks>
    /// این متد نتیجه به دست آمده ازار تبااط با گوگل پلی سرویس درخصوص بازیکن یکتا را نسبت به اکانت کاربری گوگل پلی او می اندازد
    /// </remarks>
    public static bool Authenticated
    {
        get
        {
            if (Instance != null && Instance._CloudSaveManager != null)
            {
                return Instance._CloudSaveManager.Authenticated;
            }
            return false;
        }
    }
    internal static void Authenticate()
    {
        if (RequestCloudSave && Instance._CloudSaveManager != null && !Authenticated && !Authenticating)
        {
            Instance._CloudSaveManager.Authenticate();
            if (StartPage.Instance != null)
            {
                StartPage.Instance.UpdateStartButton();
                StartPage.Instance.ShowLoadingPanel(true);
            }
        }
    }
    #endregion

    #region Data
    /// <summary>
    /// Profile of current user.
    /// </summary>
    /// <remarks>
    /// کلیه اطلاعاتی که مربوط به پروفایل جاری یزر است در این فایل جهت دریافت اطلاعات مورد نظر هر فیلد در نظر گرفته شده است
    /// </remarks> 
    private static SaveGame.Profile Profile
    {
        // Every profile accessor depends on Instance and a loaded save, so none of them works
        // before Awake has run.
        get { return Database.Instance._Save.Profiles[Database.Instance._Save.SelectedProfile]; }
    }
    /// <summary>
    /// Return current credits of user.
    /// </summary>
    public static int Credits { get { return Database.Profile.Credits; } }
    /// <summary>
    /// Returns total experiance point of user.
    /// </summary>
    public static long Xp { get { return Instance._XP.Value; } }
    /// <summary>
    /// Returns best kill of user
    /// </summary>
    public static int BestKill { get { return Database.Profile.BestKill; } }
    /// <summary>
    /// Returns true if user can see ads.
    /// </summary>
    public static bool IsAdsEnable { get { return !Database.Profile.AdDisable; } }
    /// <summary>
    /// Disables ads for user
    /// </summary>
    private static void DisableAds() { Database.Profile.AdDisable = true; PlatformManager.DisableBannerAds(); }


    public static void AddXp(long xp)
    {
        Instance._XP += xp;
    }
    /// <summary>
    /// Sets new best user kill
    /// </summary>
    /// <param name="newRecord">New record</param>
    public static void SetBestKill(int newRecord) { Database.Profile.BestKill = Mathf.Max(newRecord, Database.Profile.BestKill); }
    /// <summary>
    /// خرید یک مورد که اطلاعاتش درون پکیج موجود است
    /// </summary>
    public static void Buy(ItemData item)
    {
        // An item already in Bought is never charged again.
        if (IsBougth(item))
            return;
        if (Database.Profile.Credits >= item.SafePrice)
        {
            Database.Buy((int)item.SafePrice);
            Database.Profile.Bought = AddToArray(Database.Profile.Bought, item.Id);
        }
    }
    /// <summary>
    /// اضافه کرد شماره ای به کارکتر های باز شده
    /// </summary>
    public static void AddToBought(int id)
    {
        if (!Utility.Array.Contains(Database.Profile.Bought, id))
            Database.Profile.Bought = AddToArray(Database.Profile.Bought, id);
    }
    /// <summary>
    /// خرید یک ماموریت
    /// </summary>
    /// <remarks>
    /// برای خرید متند جدید وجود دارد
    /// در حال حاضر این متد بررسی می کند ایتم مورد نظر درون پکیج فعلی بازیکن وجود دارد یا خیر
    /// در صورت وجود نداشتن بررسی می شود که امتیاز بازیکن بیشتر از قیمت فعلی این ایتم است یا خیر اگر امتیاز جاری بازیکن به مقدار کافی برای خرید این ایتم وجود داشته باشد
    /// این متد اقدام به خرید ورود این ایتم در هدف ایتم های خریده شده کاربر خواهد کرد
    /// در نهایت نیز امتیاز بازیکن برابر سایز هزینه خرید ایتم مورد نظر کاهش خواهد یافت
    /// </remarks>
    public static void BuyMission(MissionData item)
    {
        SaveGame.Profile profile = Database.Profile;
        if (Contains(profile.Missions, item.Id))
            return;
        if (Database.Profile.Credits >= item.SafePrice)
        {
            Database.Buy((int)item.SafePrice);
            profile.Missions = AddToArray(profile.Missions, item.Id);
        }
    }
    public static void PassMission(int missionId)
    {
        SaveGame.Profile profile = Database.Profile;
        if (Contains(profile.Missions, missionId))
            return;
        profile.Missions = AddToArray(profile.Missions, missionId);
    }
    /// <summary>
    /// تنظیم یک عدد جدید در انتهای آرایه مربو به اطلاعاتی که مرتبط با ایتم های کاربر وجود دارند
    /// </summary>
    /// <param name="array">اطلاعات راایتم هایی که کاربر دراختیار دارد</param>
    /// <param name="id">شماره جدیدی که قرار است به جدول مورد بررسی اضافه شود</param>
    /// <returns>آرایه ای که مقادیر جدید در آن وجود خواهد داشت</returns>
    private static int[] AddToArray(int[] array, int id)
    {
        List<int> list = new List<int>();
        list.AddRange(array);
        list.Add(id);
        return list.ToArray();
    }
    private static int[] RemoveFromArray(int[] array, int id)
    {
        if (array.Length == 0)
            return array;
        if (array.Length == 1 && array[0] == id)
            return new int[0];

        // The result is always one element shorter. For example, [3, 5, 3] with id 3 gives [5,
        // -1]: every match is dropped, and unused slots stay -1.
        int[] futureArray = new int[array.Length - 1];
        for (int i = 0; i < futureArray.Length; i++) futureArray[i] = -1;

        for (int forArray = 0, forFutureArray = 0; forArray < array.Length && forFutureArray < futureArray.Length; forArray++)
        {
            if (array[forArray] != id)
                futureArray[forFutureArray++] = array[forArray];
        }
        return futureArray;
    }

    /// <summary>
    /// Sell given item and adds it's price to credits.
    /// </summary>
    /// <param name="item">Item that want to sell.</param>
    public static void Sell(ItemData item)
    {
        if (!Database.IsBougth(item)) return;
        Database.Profile.Credits += item.SafePrice;
        List<int> list = new List<int>();
        list.AddRange(Database.Profile.Bought);
        int index = -1;
        for (int i = 0; i < Database.Profile.Bought.Length; i++)
        {
            if (Database.Profile.Bought[i] == item.Id)
            {
                index = i;
                break;
            }
        }
        if (index >= 0)
            list.RemoveAt(index);
        Database.Profile.Bought = list.ToArray();
    }
    /// <summary>
    /// پرداخت مبلغی از موجودی فرد که اطلاعات انرا نمیدانیم
    /// </summary>
    /// <param name="creditsCount">تعداد پوینت هایی که باید تسویه حساب فعلی گردد</param>
    public static void Buy(int creditsCount)
    {
        // An unaffordable amount is not deducted at all, but the purchase sound still plays.
        if (Database.Profile.Credits >= creditsCount)
        {
            Database.Profile.Credits -= creditsCount;
        }

        if (Database.Profile.Credits < 0)
            Database.Profile.Credits = 0;
        ButtonSoundManager.Play(2); // پخش صدای خرید کردن ایتم
    }
    /// <summary>
    /// دریافت مبلغی از بازیکن که اطلاعات آن را نمیدانیم
    /// </summary>
    /// <param name="creditsCount">تعداد پوینت هایی که باید به اطلاعات فعلی حساب کاربری بازیکن اضافه شود</param>
    public static void Sell(int creditsCount)
    {
        Database.Profile.Credits += creditsCount;
    }

    /// <summary>
    /// دریافت شماره ایتم مربوط به نوع مورد نظر انتخاب شده قبلی
    /// </summary>
    public static int GetSelectedItemId(ItemType type)
    {
        return Profile.Selected[(int)type];
    }
    /// <summary>
    /// بازگرداندن آیتم انتخاب شده توسط کاربر
    /// </summary>
    /// <remarks>
    /// با استفاده از این متد شماره آیتم انتخاب شده توسط کاربر به این قسمت ارجاع داده می شود
    /// </remarks>
    /// <param name="type">نوع آیتمی که بازیکن انتساب داده است</param>
    public static BoosterData GetBooster(BoosterType type)
    {
        foreach (BoosterData booster in Database.GetItems(ItemType.Booster))
        {
            if (booster.BoosterType == type)
                return booster;
        }
        return null;
    }
    /// <summary>
    /// دریافت آیتم انتخاب شده توسط کاربر
    /// </summary>
    /// <remarks>
    /// این متد بدون توجه به نوع و اطلاعاتی که درون آن ذخیره شده است انتخاب ان قسمت که بازیکن تمایل به انتقال دارد را بر می گرداند
    /// </remarks>
    /// <param name="type">نوع ایتمی که مورد انتظار کاربر است</param>    
    /// <returns>ایتمی که کاربر انتخاب کرده است و در خواست آنرا خواهد کرد</returns>
    public static ItemData GetSelectedItem(ItemType type)
    {
        if (type == ItemType.Stage)
        {
            ItemData stage = null;
            // Slot 0 of Selected holds the area and slot 4 holds the stage.
            AreaData area = GetSelectedItem(Database.GetItemArray(ItemType.Area), Database.Profile.Selected[(int)ItemType.Area]) as AreaData;
            if (area != null)
            {
                stage = area.GetStage(Database.GetSelectedItemId(type));
            }
            if (stage == null)
            {
                // When there is no valid stage, the selection falls back to area id 1 and its
                // first stage.
                Database.SetSelectedItem(Database.GetSelectedItem(Database.GetItemArray(ItemType.Area), 1));
                Database.Profile.Selected[(int)ItemType.Stage] = ((AreaData)Database.GetSelectedItem(ItemType.Area)).Stages[0].Id;
                stage = ((AreaData)Database.GetSelectedItem(ItemType.Area)).Stages[0];
            }
            return stage;
        }
        return GetSelectedItem(Database.GetItemArray(type), Database.Profile.Selected[(int)type]);
    }
    private static ItemData GetSelectedItem(ItemData[] items, int id)
    {
        // When the stored id is missing or -1, the first free item, with price 0, is chosen. The
        // result is null if no item is free.
        ItemData selected = Database.GetItem(id, items[0].Type);
        if (selected == null)
            foreach (ItemData item in items)
                if (item.SafePrice == 0)
                {
                    selected = item;
                    break;
                }
        return selected;
    }
    /// <summary>
    /// mark given item as selected.
    /// </summary>
    /// <param name="item">item</param>
    public static void SetSelectedItem(ItemData item)
    {
        Database.Profile.Selected[(int)item.Type] = item.Id;
    }
    public static void MakeAsNotSelectedItem(ItemType type)
    {
        Database.Profile.Selected[(int)type] = -1;
    }
    /// <summary>
    /// چک کردن اینکه مورد دلخواه مورد خریداری شده است
    /// </summary>
    public static bool IsBougth(ItemData item) { return Database.Contains(Database.Profile.Bought, item.Id); }
    /// <summary>
    /// چک کردن اینکه مورد دلخواه با شماره آیتم مورد خریداری شده است
    /// و اگر مقدار بولین مورد نظر true باشد نشان می دهد که شماره آیتم برای خرید باز شده است
    /// </summary>
    /// <param name="id">شماره ایتمی که مورد بررسی قرار می گیرد</param>
    public static bool IsBougthById(int id) { return Database.Contains(Database.Profile.Bought, id); }

    /// <summary>
    /// چک میشود که آیا مرحلی بالاتر از آیتمی که به کاربر رابطه دارد باز شده
    /// در صورتی که این مرحله باز شده باشد بدین معنا است که آیتم مورد نظر برای کاربر قابل خرید است
    /// </summary>
    /// <remarks>
    /// بررسی اطلاعاتی که درون پکیج کاربر خیره شده
    /// با بازگرداندن مقدار بولین مورد بررسی تمایل مرحله مورد بررسی را اعلام می کند که آیا باید تا آن انتها باز باشند یا خیر مرحله بالا تر است
    /// </remarks>
    /// <param name="stage">مرحله ای که باز یکن تمایل به بررسی آن رابطه دارد</param>
    public static bool IsStageNotCompletedBefore(StageData stage) { return !Database.Contains(Database.Profile.CompletedLevels, stage.Id); }
    /// <summary>
    /// ثبت مرحله به عنوان تمام شده
    /// </summary>
    public static void AddCompletedStage(StageData stage)
    {
        if (!Database.Contains(Database.Profile.CompletedLevels, stage.Id))
            Database.Profile.CompletedLevels = AddToArray(Database.Profile.CompletedLevels, stage.Id);
    }
    /// <summary>
    /// دریافت مرحله بعدی که قرار است فرد بازی در انتظار ورود به ان باشد
    /// </summary>
    /// <param name="areaId">مشخصت مرحله فعلی که باز یکن درگیر آن هست</param> 
    public static StageData GetNextStage(int areaId)
    {
        AreaData area = GetItem(areaId, ItemType.Area) as AreaData;
        if (area != null)
        {
            foreach (StageData stage in area.Stages)
                if (!Database.Contains(Database.Profile.CompletedLevels, stage.Id)) return stage;

            return area.Stages[area.Stages.Length - 1];
        }
        return null;
    }
    /// <summary>
    /// متدی برای بررسی باز بودن مرحله صادر میشود
    /// این متد پس از بررسی تهدیدی که پکیج کاربر داواز کسب شده مقدار بولین را باز می گرداند
    /// </summary>
    /// <param name="stage">تعیین اینکه شماره مرحله چه عددی است</param>
    public static bool IsUnlocked(StageData stage)
    {
        // Debug builds unlock every stage for testing.
        if (UnityEngine.Debug.isDebugBuild)
            // آزاد کردن امکان دسترسی به آیتم های رزرو شده
            return true;
        if (stage.Number == 1)
        {
            if (stage.Area.Id == 1)
                return true;
            return Database.IsUnlocked(stage.Area);
        }
        // Stage number n is open when its area is open and the stage at array index n-2, stage
        // n-1, is completed. For stage 3 that is Stages[1].
        if (Database.IsUnlocked(stage.Area) && Database.Contains(Database.Profile.CompletedLevels, stage.Area.Stages[stage.Number - 2].Id))
            return true;
        return false;
    }
    /// <summary>
    /// چک کردن اینکه مینای اریا باز است یا خیر
    /// </summary>
    /// <remarks>
    /// در این متد مشخص می شود که مرحله مورد اشاره باز شده است یا خیر
    /// این متد اولین مرحله را که شماره ان یک است به صورت خودکار باز نمایش می دهد همچنین در صورتی که مرحله مورد بررسی باز شده باشد فاصله مرحله مورد بررسی
    /// بر روی صفحه بارگذاری مرحله بعدی که باز نگاشته شده وجود خواهد داشت
    /// اگر فرد خریدار به جایی رسیده باشد که مرحله مورد بررسی جزو مراحل عبور شده قرار گیرد به مرحله بعدی و پیشروی در بازی دسترسی خواهد داشت
    /// </remarks>
    /// <param name="area">شمارایتمی که به دلیل بررسی ان دراختیار لیست ایتم های خریدار شده بازیکن است</param>
    public static bool IsUnlocked(AreaData area)
    {
        // Areas above MaxLevelId stay locked even when bought; release builds allow areas up to 4
        // and debug builds up to 5.
        if (area.Id > MaxLevelId)
            return false;
        if (area.Id == 1)
            return true;
        if (Statics.GetXpLevel(Database.Xp) >= area.UnlockXpLevel)
            return true;
        return Database.Contains(Database.Profile.Bought, area.Id);
    }
    /// <summary>
    /// چک کردن اینکه کاربر توانایی خرید ایتمی را دارد یا خیر
    /// </summary>
    /// <remarks>
    /// در این قسمت محاسبه حساب کاربری فرد در متغیلی ذخیره می گردد که 
    /// قیمت فعالیتی که باید مورد بررسی قرار گیرد در ادامه با ان مقایمه می گردد
    /// این متد می شود با هدف کنترل کردن اطلاعاتی که در شغل مشخصی قرار است اجرا گردد مورد استفاده قرار می گیرد 
    /// </remarks>
    /// <param name="price">قیمتی که قرار است فعالیت مورد حساب بررسی شود</param>
    public static bool CanBuy(int price)
    {
        return Database.Profile.Credits >= price;
    }
    /// <summary>
    /// دریافت اطلاعات شخصیت با شماره شخصیت درون ایتم ها
    /// </summary>
    /// <param name="id">شماره ای که به دنبال آن هستیم</param>
    public static SaveGame.Character GetCharacter(int id)
    {
        // An unknown character defaults to 100 energy. Because the lookup returns a copy, changes
        // must be written back with SetCharacter.
        SaveGame.Character Character = new SaveGame.Character() { Energy = 100 };
        if (Profile.Characters != null)
        {
            for (int i = 0; i < Profile.Characters.Length; i++)
            {
                if (Profile.Characters[i].Id == id)
                {
                    Character = Profile.Characters[i];
                    break;
                }
            }
        }

        Character.Id = id;
        return Character;
    }

    /// <summary>
    /// تنظیم اطلاعات یک شخصیت در دیتابیس
    /// </summary>
    public static void SetCharacter(SaveGame.Character character)
    {
        int index = -1;
        if (Profile.Characters != null)
        {
            for (int i = 0; i < Profile.Characters.Length; i++)
            {
                if (Profile.Characters[i].Id == character.Id)
                {
                    index = i;
                    break;
                }
            }
        }
        if (index < 0)
        {
            if (Profile.Characters == null)
                Profile.Characters = new SaveGame.Character[0];
            SaveGame.Character[] temp = Profile.Characters;
            Profile.Characters = new SaveGame.Character[temp.Length + 1];
            Array.Copy(temp, Profile.Characters, temp.Length);
            index = Profile.Characters.Length - 1;
        }
        Profile.Characters[index] = character;
    }

    /// <summary>
    /// اطمینان حاصل می شود که در مرحله مورد بررسی ایتم های تعریف شده برای این مرحله در دسترس است
    /// </summary>
    /// <remarks>
    /// کلیه ایتم های خریداری شده در این مرحله در اختیار باشد
    /// سپس بر روی این ایتم ها بهینه سایی های مربوط به آیتم ها انجام می شود
    /// </remarks>
    /// <param name="items">مشخصت ایتم هایی که قرار است در این مرحله مورد بررسی قرار گیرد</param>
    private static void Optimize(ItemData[] items)
    {
        if (items != null)
            foreach (ItemData item in items)
                item.Optimize();
    }
    /// <summary>
    /// دریافت عدد ایتم بعدی با توجه به نوع ایتمی که دراختیار کاربر قرار دارد
    /// </summary>
    /// <remarks>
    /// در این قسمت ابتدا نوع ایتمی که وارد این مرحله شده است بازگرداند میشود
    /// در مرحله بعد بدنبال ایتمی که کاربر به انتظار چه آیتمی است گردیده خواهد شد
    /// </remarks>
    /// <param name="item">آیتمی که قرار است بعد از آن ایتم جدیدی برای بازعودت داده شود</param>
    public static ItemData GetNext(ItemData item)
    {
        ItemData[] items = GetItemArray(item.Type);
        if (items != null)
            return Database.GetNext(items, item);
        return item;
    }
    /// <summary>
    /// دریافت شماره های ایتمی که در کلیه مراحل مورد نظر تعریف آنها برای کاربر لازم است
    /// </summary>
    /// <param name="items">ایتم های خریداری شده کاربر</param>
    /// <param name="item">ایتمی که درخواست انتقال آنها از موجودی کاربر را داریم</param>
    private static ItemData GetNext(ItemData[] items, ItemData item)
    {
        int index = IndexOf(items, item);
        if (index >= 0)
        {
            // Next and previous wrap around at the ends of the list. An item that is not in the
            // list is returned unchanged.
            if (index == items.Length - 1)
                return items[0];
            else
                return items[index + 1];
        }
        return item;
    }
    public static ItemData GetPrevious(ItemData item)
    {
        ItemData[] items = GetItemArray(item.Type);
        if (items != null)
            return Database.GetPrevious(items, item);
        return item;
    }
    private static ItemData GetPrevious(ItemData[] items, ItemData item)
    {
        int index = IndexOf(items, item);
        if (index >= 0)
        {
            if (index == 0)
                return items[items.Length - 1];
            else
                return items[index - 1];
        }
        return item;
    }
    private static int IndexOf(ItemData[] items, ItemData item)
    {
        for (int i = 0; i < items.Length; i++)
            if (items[i] == item)
                return i;
        return -1;
    }
    public static void GetMissionsId(ref int[] missionsId)
    {
        SaveGame.Profile profile = Database.Profile;
        for (int i = 0; i < missionsId.Length; i++)
            missionsId[i] = -1;
        int index = 0;
        foreach (MissionData mission in Database.GetItems(ItemType.Mission))
            if (!Contains(profile.Missions, mission.Id))
            {
                missionsId[index++] = mission.Id;
                if (index == missionsId.Length)
                    break;
            }
        // When every mission has been passed, the passed list is cleared and mission ids are
        // handed out again from the start.
        if (index == 0)
        {
            profile.Missions = new int[0];
            foreach (MissionData mission in Database.GetItems(ItemType.Mission))
            {
                missionsId[index++] = mission.Id;
                if (index == missionsId.Length)
                    break;
            }
        }
    }

    public static bool[] GetUtilities()
    {
        return Profile.Utilities;
    }

    public static void SetUtilities(bool[] utilities)
    {
        Profile.Utilities = utilities;
    }

    private static bool Contains(int[] array, int id)
    {
        for (int i = 0; i < array.Length; i++)
            if (array[i] == id) return true;
        return false;
    }

    /// <summary>
    /// This keeps the order of array1 and adds only the ids from array2 that are new. For example,
    /// [1, 2] and [2, 3] give [1, 2, 3].
    /// </summary>
    private static int[] Combine(int[] array1, int[] array2)
    {
        List<int> list = new List<int>();
        if (array1 != null)
            for (int i = 0; i < array1.Length; i++)
                list.Add(array1[i]);
        if (array2 != null)
            for (int i = 0; i < array2.Length; i++)
                if (!list.Contains(array2[i]))
                    list.Add(array2[i]);
        return list.ToArray();
    }


    /// <summary>
    /// آیا مرحله مور نظر قبلا جایزه دریافت کرده است یا خیر
    /// </summary>
    /// <param name="stageId"></param>
    public static bool IsRewardedBefore(int stageId)
    {
        int[] stages = Profile.Rewards;
        if (stages != null)
            return Utility.Array.Contains(stages, stageId);
        return false;
    }

    /// <summary>
    /// مشخص کردن اینکه مرحله مورد نظر قبلا جایزه دریافت کرده است
    /// </summary>
    /// <param name="stageId">شماره ایتمی که مورد بررسی قرار می گیرد</param>
    public static void SetAsRewardedStage(int stageId)
    {
        int[] stages = Profile.Rewards;
        if (stages == null)
        {
            stages = new int[] { stageId };
            Profile.Rewards = stages;
        }
        else if (!Utility.Array.Contains(stages, stageId))
        {
            Utility.Array.Add(ref stages, stageId);
            Profile.Rewards = stages;
        }
    }
    /// <summary>
    /// زمان پیشفرضی که برای ذخیره سازی بازی در نظر گرفته شده است
    /// </summary>
    /// <remarks>
    /// مشخص میکند که فعلییت جاری بازی در چه تاریخی به طور خودکار ذخیره می گردد
    /// </remarks>
    public static DateTime SaveTime
    {
        get
        {
            SaveGame.Date d = Profile.SaveTime;
            return new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second);
        }
        set
        {
            Profile.SaveTime = new SaveGame.Date()
            {
                Year = value.Year,
                Month = value.Month,
                Day = value.Day,
                Hour = value.Hour,
                Minute = value.Minute,
                Second = value.Second,
            };
        }
    }
    #endregion


    public class StoreAssets : IStoreAssets
    {
        #region PRODUCT_IDs
        // Product Ids
        public const string CreditPackHalf_PRODUCT_ID = "com.CyleVia.EN.CreditPackHalf";
        public const string CreditPack1_PRODUCT_ID = "com.CyleVia.EN.CreditPack1";
        public const string CreditPack2_PRODUCT_ID = "com.CyleVia.EN.CreditPack2";
        public const string CreditPack3_PRODUCT_ID = "com.CyleVia.EN.CreditPack3";
        public const string CreditPack4_PRODUCT_ID = "com.CyleVia.EN.CreditPack4";
        public const string CreditPack5_PRODUCT_ID = "com.CyleVia.EN.CreditPack5";
        #endregion

        #region Currencies
        // Currencies
        public static VirtualCurrency ONECREDIT_VC = new VirtualCurrency("Credit", "base value", "One_Credit");
        #endregion

        #region Packs
        // Packs
        public static VirtualCurrencyPack CreditPackHalf_VCP = new VirtualCurrencyPack("CreditPackHalf", "10000 Credit", "CreditPackHalf_Id", 10000, "One_Credit", new PurchaseWithMarket(CreditPackHalf_PRODUCT_ID, 1));
        public static VirtualCurrencyPack CreditPack1_VCP = new VirtualCurrencyPack("CreditPack1", "20000 Credit", "CreditPack1_Id", 20000, "One_Credit", new PurchaseWithMarket(CreditPack1_PRODUCT_ID, 2));
        public static VirtualCurrencyPack CreditPack2_VCP = new VirtualCurrencyPack("CreditPack2", "85000 Credit", "CreditPack2_Id", 85000, "One_Credit", new PurchaseWithMarket(CreditPack2_PRODUCT_ID, 5));
        public static VirtualCurrencyPack CreditPack3_VCP = new VirtualCurrencyPack("CreditPack3", "250000 Credit", "CreditPack3_Id", 250000, "One_Credit", new PurchaseWithMarket(CreditPack3_PRODUCT_ID, 10));
        public static VirtualCurrencyPack CreditPack4_VCP = new VirtualCurrencyPack("CreditPack4", "640000 Credit", "CreditPack4_Id", 640000, "One_Credit", new PurchaseWithMarket(CreditPack4_PRODUCT_ID, 20));
        public static VirtualCurrencyPack CreditPack5_VCP = new VirtualCurrencyPack("CreditPack5", "2000000 Credit", "CreditPack5_Id", 2000000, "One_Credit", new PurchaseWithMarket(CreditPack5_PRODUCT_ID, 50));
        #endregion

        #region Overrides
        public int GetVersion()
        {
            return 0;
        }
        public VirtualCurrency[] GetCurrencies()
        {
            return new VirtualCurrency[] { ONECREDIT_VC };
        }
        public VirtualGood[] GetGoods()
        {
            return new VirtualGood[] { };
        }
        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new VirtualCurrencyPack[] { CreditPackHalf_VCP, CreditPack1_VCP, CreditPack2_VCP, CreditPack3_VCP, CreditPack4_VCP, CreditPack5_VCP };
        }
        public VirtualCategory[] GetCategories()
        {
            return new VirtualCategory[] { };
        }
        #endregion
        /// <summary>
        /// This is the revenue value reported to analytics for each pack, and 0 for an id it does
        /// not know.
        /// </summary>
        public static int GetRevenue(string itemId)
        {
            if (itemId == CreditPackHalf_VCP.ItemId)
                return 1000;
            if (itemId == CreditPack1_VCP.ItemId)
                return 2000;
            if (itemId == CreditPack2_VCP.ItemId)
                return 5000;
            if (itemId == CreditPack3_VCP.ItemId)
                return 10000;
            if (itemId == CreditPack4_VCP.ItemId)
                return 20000;
            if (itemId == CreditPack5_VCP.ItemId)
                return 50000;
            return 0;
        }
    }
}
