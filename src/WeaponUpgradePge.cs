/*
 * Upgrade page for the selected character. Show gives each LevelUpgrade widget the character's
 * price table and current level, and Hide writes the widget levels back into the save and stores
 * it. The weapon levels seen at Show are kept so that Hide can set the UpgradeWeaponDialog flag
 * when power, rate of fire or clip size went up.
 */
using UnityEngine;
using Skill.Framework;

public class WeaponUpgradePge : MenuPage 
{
    public LevelUpgrade Energy;
    public LevelUpgrade Health;

    public LevelUpgrade WPPower;
    public LevelUpgrade WpRateOfFire;
    public LevelUpgrade WpCLipSize;
    
    private CharacterData _CurrentCharacter;
    private SaveGame.Character _Data;
    
    /// <summary>
    /// Weapon levels at Show time, compared in Hide; energy is not tracked.
    /// </summary>
    private int _PreWPPower;
    private int _PreWpRateOfFire;
    private int _PreWpCLipSize;

    //--------------------------------------------------------------------------------
    
    public override void Show()
    {
        base.Show();
        
        _CurrentCharacter = Database.GetSelectedItem(ItemType.Character) as CharacterData;

        if (_CurrentCharacter != null)
        {
            _Data = Database.GetCharacter(_CurrentCharacter.Id);
            
            Energy.SetData(_CurrentCharacter.EnergyPrices, _Data.EnergyLevel);

            WPPower.SetData(_CurrentCharacter.WpPowerPrices, _Data.WPPowerLevel);
            WpRateOfFire.SetData(_CurrentCharacter.WpRateOfFirePrices, _Data.WPRateOfFireLevel);
            WpCLipSize.SetData(_CurrentCharacter.WpClipSizePrices, _Data.WPClipSizeLevel);

            _PreWPPower = _Data.WPPowerLevel;
            _PreWpRateOfFire = _Data.WPRateOfFireLevel;
            _PreWpCLipSize = _Data.WPClipSizeLevel;
        }

        if (GoogleAnalytics.Analytics != null)
        {
            GoogleAnalytics.Analytics.LogScreen("Weapon Upgrade");
        }
    }

    public override void Hide()
    {
        base.Hide();

        if (_CurrentCharacter != null)
        {
            // Levels from the upgrade widgets are written onto the character as it now stands (its
            // energy may have been refilled meanwhile) on every Hide.
            _Data = Database.GetCharacter(_CurrentCharacter.Id);
            _Data.EnergyLevel = Energy.Level;

            _Data.WPPowerLevel = WPPower.Level;
            _Data.WPRateOfFireLevel = WpRateOfFire.Level;
            _Data.WPClipSizeLevel = WpCLipSize.Level;
            
            Database.SetCharacter(_Data);

            // Power 2 at Show and 3 at Hide sets the flag, while lowering a level or changing only
            // energy does not. The flag stays set until UpgradeWeaponDialog.Check uses it up.
            if (_PreWPPower < _Data.WPPowerLevel || _PreWpRateOfFire < _Data.WPRateOfFireLevel || _PreWpCLipSize < _Data.WPClipSizeLevel)
            {
                UpgradeWeaponDialog.ShowUpgradeWeapon = true;
            }
        }
    }
}
