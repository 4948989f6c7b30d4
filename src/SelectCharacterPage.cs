/*
 * Lets the player browse characters on a rotating carousel, preview each one's stats, energy and
 * price, buy locked ones, and continue to the next page. Next and Previous put a character model
 * into one of Sakoo's slots and start a smooth yaw turn of Sakoo. They also schedule an info
 * refresh part way through the turn. Update drives both timers and destroys the outgoing model
 * when the turn ends. The lowest and highest character ids, found on the first Show, bound
 * browsing and the side buttons, and the choice is written to the database on Hide or before
 * upgrading, only when free or bought.
 */
using UnityEngine;
using Skill.Framework;
using UnityEngine.UI;
using Skill.Framework.Triggers;
using DynamicShadowProjector;

public class SelectCharacterPage : MenuPage
{
    public MenuPage NextPage;
    public Button BuyEnergyButton;
    public Text BuyText;
    public Text WeaponText;

    public Button NextButton;
    public Button NextCharButton;
    public Button PreCharButton;

    public Text Price;
    public GameObject BuyInfo;
    public MenuPage UpgradePage;

    public IsometricCamera Camera;

    public Sakoo Sakoo;

    public float RotateTime = 1.0f;

    public Text CharacterName;

    public Image WeaponImage;

    public IsometricCameraMotionTrigger Motion;
    public IsometricCameraTrigger Params;

    public EnergyBar EnergyBar;

    public Dialog NoEnergyDialog;

    public BuyEnergyPage BuyEnergy;

    public GameObject Tutorial;

    public Image WpPowerFill;
    public Image LifeFill;
    public Image SpeedFill;
    public Image SpreadFill;

    public DrawTargetObject Shadow;

    private const string ShowSwitchCharId = "SHOWSWITCHCHARID";
    /// <summary>
    /// Stored in PlayerPrefs as an int: any value above 0 reads true and a missing key reads false.
    /// The setter calls Save, so the value is written to disk immediately.
    /// </summary>
    public static bool ShowSwitchChar
    {
        get
        {
            if (PlayerPrefs.HasKey(ShowSwitchCharId))
                return PlayerPrefs.GetInt(ShowSwitchCharId) > 0;
            else
                return false;
        }
        set
        {
            PlayerPrefs.SetInt(ShowSwitchCharId, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    #region Implementation

    /// <summary>
    /// The character being previewed; it is null until the first Show, and Show relies on that null
    /// to run its one-time setup.
    /// </summary>
    private ItemData _CurrentCharacter;
    private GameObject _CurrentCharacterObject;

    /// <summary>
    /// Model that is rotating out of view; it is kept alive until the turn finishes and is then
    /// destroyed by DestroyPrevious.
    /// </summary>
    private GameObject _PreCharacterObject;
    /// <summary>
    /// _RotateTW times the carousel turn and blocks Next and Previous while it runs; _UpdateInfoTW
    /// delays the info refresh to part way through the turn.
    /// </summary>
    private TimeWatch _RotateTW;
    private TimeWatch _UpdateInfoTW;

    /// <summary>
    /// Yaw angles in degrees that Update blends between; _NextRotation keeps accumulating by plus
    /// or minus 120 and is never wrapped.
    /// </summary>
    private float _PreRotation;
    private float _NextRotation;
    /// <summary>
    /// Index into Sakoo.Slots where the current model is parented; it wraps at both ends.
    /// </summary>
    private int _SlotIndex;

    /// <summary>
    /// Smallest and largest character Id in the database, used to stop browsing at the ends; they
    /// stay at int.MaxValue and int.MinValue when there are no characters.
    /// </summary>
    private int _MinCharId;
    private int _MaxCharId;

    private bool _UseDirection;


    /// <summary>
    /// Subscribes to the global clock so the energy bar refreshes on each tick while the page's
    /// events are hooked; UnhookEvents removes the same handler.
    /// </summary>
    protected override void HookEvents()
    {
        base.HookEvents();
        GameClock.Instance.Tick += GameClock_Tick;
    }

    void GameClock_Tick(object sender, System.EventArgs e)
    {
        UpdateEnergyBar();
    }

    protected override void UnhookEvents()
    {
        base.UnhookEvents();
        GameClock.Instance.Tick -= GameClock_Tick;
    }


    /// <summary>
    /// Detaching before Destroy takes the model out of its slot right away, since Unity destroys
    /// the object only at the end of the frame. Ending the rotation timer here means a call during
    /// a turn stops the animation where it is.
    /// </summary>
    private void DestroyPrevious()
    {
        if (_PreCharacterObject != null)
        {
            _PreCharacterObject.transform.parent = null;
            Destroy(_PreCharacterObject);
        }
        _PreCharacterObject = null;
        _RotateTW.End();
    }

    public override void Show()
    {
        base.Show();

        // Points the isometric camera at Sakoo and applies the optional camera parameters and
        // motion.
        Camera.transform.position = Sakoo.transform.position;
        Camera.Target = Sakoo.transform;
        Camera.enabled = true;

        if (Params != null)
            Params.Apply();
        if (Motion != null)
            Motion.Apply(true);

        // Runs only on the first Show; later shows keep the character, slot and rotation the
        // player left.
        if (_CurrentCharacter == null)
        {
            _NextRotation = Sakoo.transform.eulerAngles.y;
            _SlotIndex = 0;
            DestroyPrevious();
            _CurrentCharacter = Database.GetSelectedItem(ItemType.Character);

            Slot();


            // Scans all characters once for the Id range; for example, ids 1, 2 and 5 give a range
            // of 1 to 5.
            _MinCharId = int.MaxValue;
            _MaxCharId = int.MinValue;
            foreach (var item in Database.GetItems(ItemType.Character))
            {
                _MinCharId = Mathf.Min(_MinCharId, item.Id);
                _MaxCharId = Mathf.Max(_MaxCharId, item.Id);
            }
        }

        UpdateInfo();
        UpdateSideButtons();


        // The first time the page is shown, the tutorial appears and the flag is set so later
        // shows skip it; _UseDirection is false only for that first showing.
        if (!ShowSwitchChar)
        {
            ShowSwitchChar = true;
            Tutorial.gameObject.SetActive(true);
            _UseDirection = false;
        }
        else
        {
            Tutorial.gameObject.SetActive(false);
            _UseDirection = true;
        }

    }

    public override void Hide()
    {
        // Releases the camera and stores the current choice if it is owned or free.
        base.Hide();

        Camera.Target = null;
        Camera.enabled = false;

        SaveCharacter();
    }

    /// <summary>
    /// A locked, unpaid character is never stored as selected, so browsing past one leaves the
    /// previous selection in the database.
    /// </summary>
    private void SaveCharacter()
    {
        if (_CurrentCharacter != null)
        {
            var price = (int)_CurrentCharacter.SafePrice;
            if (price == 0 || Database.IsBougth(_CurrentCharacter))
            {
                Database.SetSelectedItem(_CurrentCharacter);
            }
        }
    }

    void UpdateSideButtons()
    {
        // PreCharButton is disabled at the lowest Id and NextCharButton at the highest, matching
        // the checks in Previous and Next.
        PreCharButton.interactable = _CurrentCharacter.Id > _MinCharId;

        NextCharButton.interactable = _CurrentCharacter.Id < _MaxCharId;
    }

    protected override void Update()
    {
        base.Update();

        // Directional input is read only while this page is on top of the menu; Left calls Next
        // and Right calls Previous.
        if (Menu.TopPage == this)
        {
            var dir = GameInput.GetDirection(true);

            if (dir == GameInput.InputDirection.Left)
            {
                Next();

                // GameInput.UseDirection is called only after the first showing, when
                // _UseDirection is true.
                if (_UseDirection)
                    GameInput.UseDirection();
            }
            else if (dir == GameInput.InputDirection.Right)
            {
                Previous();

                if (_UseDirection)
                    GameInput.UseDirection();
            }
        }


        // The info panel switches to the new character when this delay ends, part way through the
        // turn rather than at its start.
        if (_UpdateInfoTW.IsEnabledAndOver)
        {
            _UpdateInfoTW.End();
            UpdateInfo();
        }
        // Eases Sakoo's yaw between the two angles; for example, from 0 to 120 at half the
        // rotation time SmoothStep gives 60. When the timer is over, the exact target angle is set
        // and the outgoing model is destroyed.
        if (_RotateTW.IsEnabled)
        {
            if (_RotateTW.IsOver)
            {
                _RotateTW.End();
                Sakoo.transform.rotation = Quaternion.Euler(0, _NextRotation, 0);
                DestroyPrevious();
            }
            else
            {
                Sakoo.transform.rotation = Quaternion.Euler(0, Mathf.SmoothStep(_PreRotation, _NextRotation, _RotateTW.Percent), 0);
            }
        }

    }

    /// <summary>
    /// Ignored while a turn is running, with no character, or at the highest Id. Otherwise it keeps
    /// the old model for later destruction, starts the turn and an info refresh at 30% of
    /// RotateTime (0.3 s for the default 1.0), advances the slot and asks the database for the
    /// following character.
    /// </summary>
    public void Next()
    {
        if (_RotateTW.IsEnabled || _CurrentCharacter == null)
            return;

        if (_CurrentCharacter.Id >= _MaxCharId)
            return;

        _PreCharacterObject = _CurrentCharacterObject;
        _RotateTW.Begin(RotateTime, false);
        _UpdateInfoTW.Begin(RotateTime * 0.3f, false);

        _PreRotation = _NextRotation;
        _NextRotation += 120;

        _SlotIndex++;

        // With three slots, index 2 wraps to 0.
        if (_SlotIndex >= Sakoo.Slots.Length)
            _SlotIndex = 0;


        _CurrentCharacter = Database.GetNext(_CurrentCharacter);
        Slot();
        UpdateSideButtons();
    }

    /// <summary>
    /// Gets the current character's menu model and parents it to the current slot, resetting its
    /// local position, rotation and scale so it sits exactly on the slot. If _CurrentCharacter is
    /// null, the field keeps the previous model, which is moved to the current slot instead.
    /// </summary>
    void Slot()
    {

        if (_CurrentCharacter != null)
            _CurrentCharacterObject = ((CharacterData)_CurrentCharacter).GetMenuCharacter();

        if (_CurrentCharacterObject != null)
        {
            _CurrentCharacterObject.transform.SetParent(Sakoo.Slots[_SlotIndex], false);
            _CurrentCharacterObject.transform.localPosition = Vector3.zero;
            _CurrentCharacterObject.transform.localRotation = Quaternion.identity;
            _CurrentCharacterObject.transform.localScale = Vector3.one;
        }

        if (Shadow != null)
        {
            Shadow.target = null;
            Shadow.target = Sakoo.Slots[_SlotIndex].parent.transform;
        }
    }


    /// <summary>
    /// Mirrors Next: it stops at the lowest Id, turns 120 degrees the other way, steps the slot
    /// back and asks the database for the preceding character.
    /// </summary>
    public void Previous()
    {
        if (_RotateTW.IsEnabled || _CurrentCharacter == null)
            return;

        if (_CurrentCharacter.Id <= _MinCharId)
            return;

        _PreCharacterObject = _CurrentCharacterObject;
        _RotateTW.Begin(RotateTime, false);
        _UpdateInfoTW.Begin(RotateTime * 0.3f, false);

        _PreRotation = _NextRotation;
        _NextRotation -= 120;

        _SlotIndex--;
        // Below zero, the slot wraps to the last one.
        if (_SlotIndex < 0)
            _SlotIndex = Sakoo.Slots.Length - 1;


        _CurrentCharacter = Database.GetPrevious(_CurrentCharacter);
        Slot();
        UpdateSideButtons();
    }

    /// <summary>
    /// Fills every label and gauge for the current character, or clears them when there is none.
    /// </summary>
    private void UpdateInfo()
    {
        if (_CurrentCharacter != null)
        {

            CharacterName.text = Localization.Instance.GetText(_CurrentCharacter.KeyName);


            // The weapon label key is the part of WeaponImagePath after the first slash, trimmed;
            // "Weapons/Rifle " gives "Rifle", and a path with no slash is used whole because
            // IndexOf returns -1.
            int idx = ((CharacterData)_CurrentCharacter).WeaponImagePath.IndexOf('/');
            WeaponText.text = (Localization.Instance.GetText(((CharacterData)_CurrentCharacter).WeaponImagePath.Substring(idx + 1).Trim()));


            WeaponImage.sprite = ((CharacterData)_CurrentCharacter).WeaponImage;


            var price = (int)_CurrentCharacter.SafePrice;
            // Free or owned characters can be played and upgraded, and energy can be bought only
            // while it is below the maximum. Locked ones show their price, in red when the player
            // cannot afford it, and disable Next.
            if (price == 0 || Database.IsBougth(_CurrentCharacter))
            {
                BuyEnergyButton.interactable = Database.GetCharacter(_CurrentCharacter.Id).Energy < ((CharacterData)_CurrentCharacter).MaxEnergy;
                BuyInfo.gameObject.SetActive(false);
                NextButton.interactable = true;
                BuyText.text = TextManager.GetText("Upgrade");
                MainMenuLighting.Instance.CharacterModeUnlock();
            }
            else
            {
                MainMenuLighting.Instance.CharacterModeLock();
                BuyEnergyButton.interactable = false;
                BuyInfo.gameObject.SetActive(true);
                NextButton.interactable = false;
                BuyText.text = TextManager.GetText("Buy");
                Price.text = TextManager.GetFormatedPrice(price);
                Price.color = Database.CanBuy((int)_CurrentCharacter.SafePrice) ? Color.white : Color.red;
            }

            UpdateEnergyBar();


            // The stat values go straight into fillAmount, which Unity clamps to the 0 to 1 range.
            WpPowerFill.fillAmount = ((CharacterData)_CurrentCharacter).WPDamagePercent;
            LifeFill.fillAmount = ((CharacterData)_CurrentCharacter).LifePercent;
            SpeedFill.fillAmount = ((CharacterData)_CurrentCharacter).SpeedPercent;
            SpreadFill.fillAmount = ((CharacterData)_CurrentCharacter).SpreadPercent;

        }
        else
        {
            CharacterName.text = string.Empty;
            WeaponText.text = string.Empty;
            WeaponImage.sprite = null;
            NextButton.interactable = false;

            // With no character, the bar shows 0 out of 100.
            EnergyBar.SetValue(0, 100);


            WpPowerFill.fillAmount = 0;
            LifeFill.fillAmount = 0;
            SpeedFill.fillAmount = 0;
            SpreadFill.fillAmount = 0;
        }
    }

    /// <summary>
    /// Reads live energy from the database record for this Id and the maximum from the character
    /// data; it does nothing without a character or a bar.
    /// </summary>
    void UpdateEnergyBar()
    {
        if (_CurrentCharacter != null)
        {
            var ch = Database.GetCharacter(_CurrentCharacter.Id);
            float energy = ch.Energy;
            float maxEnergy = ((CharacterData)_CurrentCharacter).MaxEnergy;
            if (EnergyBar != null)
                EnergyBar.SetValue(energy, maxEnergy);
        }
    }

    /// <summary>
    /// Handles the main action button, whose label UpdateInfo sets to Buy or Upgrade. For a paid,
    /// unowned character it asks for confirmation when affordable and otherwise opens the credits
    /// shop. For a free or owned one it saves the selection and opens the upgrade page.
    /// </summary>
    public void Buy()
    {
        if (_CurrentCharacter != null)
        {
            var price = (int)_CurrentCharacter.SafePrice;
            if (price > 0 && !Database.IsBougth(_CurrentCharacter))
            {
                if (Database.CanBuy(price))
                {
                    // For Persian the confirmation text is laid out in a different order and the
                    // amount goes through TextManager.GetText; other languages show the raw
                    // number.
                    if (TextManager.MyInstance.Persian)
                        Menu.DefaultDialog.Show(ConfirmBuy, TextManager.GetText("AYS"), string.Format("{0} : {1}    {2}", TextManager.GetText(price), TextManager.GetText("Price"), TextManager.GetText(_CurrentCharacter.KeyName)));
                    else
                        Menu.DefaultDialog.Show(ConfirmBuy, TextManager.GetText("AYS"), string.Format("{1}    {2} : {0}", price, Localization.Instance.GetText(_CurrentCharacter.KeyName), TextManager.GetText("Price")));
                }
                else
                {
                    Menu.ShowPage(SharedPages.Instance.BuyPage);
                }
            }
            else
            {
                SaveCharacter();
                Menu.ShowPage(UpgradePage);
            }
        }
    }

    /// <summary>
    /// Called by the confirmation dialog: it records the purchase, saves the game, and refreshes
    /// the panel so it switches to the owned layout. It then logs the purchase to Google Analytics
    /// when an instance exists.
    /// </summary>
    private void ConfirmBuy()
    {
        Database.Buy(_CurrentCharacter);
        Database.SaveGame();
        UpdateInfo();

        if (GoogleAnalytics.Analytics != null)
            GoogleAnalytics.Analytics.LogItem("Buy Character", "Location", _CurrentCharacter.name, "Character", _CurrentCharacter.Price, 0L, TextManager.CurrencyCode);
    }

    /// <summary>
    /// Proceeds only when a stage is selected and the character has at least the stage's required
    /// energy, and shows the no-energy dialog otherwise. Nothing happens without a character or a
    /// stage.
    /// </summary>
    public void ShowNextPage()
    {
        if (_CurrentCharacter != null)
        {
            var stage = Database.GetSelectedItem(ItemType.Stage) as StageData;
            if (stage != null)
            {
                if (Database.GetCharacter(_CurrentCharacter.Id).Energy < stage.RequiredEnergy)
                {
                    Menu.ShowDialog(NoEnergyDialog);
                    return;
                }

                Menu.ShowPage(NextPage);
            }
        }
    }

    public void ShowBuyEnergy()
    {
        // Opens the energy purchase flow for the previewed character.
        BuyEnergy.BuyFor((CharacterData)_CurrentCharacter);
    }
    #endregion

}
