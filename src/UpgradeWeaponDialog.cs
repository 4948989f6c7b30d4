/*
 * Shows a timed upgrade-weapon notice once after weapon levels have been raised. WeaponUpgradePge
 * sets the PlayerPrefs-backed ShowUpgradeWeapon flag. Check, called from Tutorials when no
 * tutorial is pending, uses up the flag, shows Object and starts a Duration-second timer. Update
 * hides Object when the timer runs out and disables the component whenever no timer is running, so
 * it ticks only while the notice is up.
 */
using UnityEngine;
using Skill.Framework;

public class UpgradeWeaponDialog : MonoBehaviour 
{
    public GameObject Object;

	public static UpgradeWeaponDialog Instance { get; private set; }

    private const string UpgradeWeaponId = "UPGRADEWEAPONID";

    private TimeWatch _TW;
    
    public float Duration = 3;

    public static bool ShowUpgradeWeapon
    {
        get
        {
            if (PlayerPrefs.HasKey(UpgradeWeaponId))
            {
                return PlayerPrefs.GetInt(UpgradeWeaponId) > 0;
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetInt(UpgradeWeaponId, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    private void Awake()
    {
		Instance = this;
    }
    
    public void Check()
    {
        if (ShowUpgradeWeapon)
        {
            // Cleared before showing, so the notice appears only once each time the flag is set.
            ShowUpgradeWeapon = false;

            Object.SetActive(true);
            enabled = true;
            _TW.Begin(Duration);
        }
    }

    private void Update()
    {
        if (_TW.IsEnabled)
        {
            if (_TW.IsOver)
            {
                _TW.End();
                Object.SetActive(false);
            }
        }
        else
        {
            enabled = false;
        }
    }
}
