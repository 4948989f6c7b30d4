/*
 * Grenade upgrade tab covering the unlock price, the purchase, and the recharge and damage levels.
 * These are held in a SaveGame.GrenadeUpgrade copy that is read from Database on first Show and
 * written back by Save.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Framework;
public class GrenadeUpgradeTab : UpgradeTab
{

	public GameObject BlockUpgrades;
	
	public LevelUpgrade Recharge;
	public LevelUpgrade Damage;


	public Text PriceText;
	public Text UnlockXpText;
	


	private bool _Showed = false;
	private SaveGame.GrenadeUpgrade _GU;

	public override void Show()
	{
		base.Show();

		// State is read only on the first Show, so later shows keep the edited levels.
		if (!_Showed)
		{
			_Showed = true;
			_GU = Database.GetGrenadeState();

			UnlockXpText.text = TextManager.GetText(Database.GrenadePrice.UnlockXp);
			PriceText.text = TextManager.GetText(Database.GrenadePrice.SafePrice);
			
			BlockUpgrades.SetActive(!Database.IsGrenadeUnlocked());

			Recharge.SetData(Database.GrenadePrice.GetSafeRecharges(), _GU.RechargeLevel);
			Damage.SetData(Database.GrenadePrice.GetSafeDamages(), _GU.PowerLevel);
		}
	}
	public override void Save()
	{
		// Before the first Show, _GU holds no loaded state, so nothing is written.
		if (_Showed)
		{
			_GU.RechargeLevel = Recharge.Level;
			_GU.PowerLevel = Damage.Level;
			
			Database.SetGrenadeState(_GU);
		}
	}

	public void Buy()
	{
		if (!_GU.Bought)
		{
			int price = Database.GrenadePrice.SafePrice;

			// An affordable price opens a confirmation dialog; otherwise the player is sent to the
			// buy page.
			if (Database.CanBuy(price))
				Page.Menu.DefaultDialog.Show(AcceptBuy, TextManager.GetText("AYS"), GetBuyString(price));
			else
				Page.Menu.ShowPage(SharedPages.Instance.BuyPage);
		}
	}
	
	
	private void AcceptBuy()
	{
		// Both conditions are checked again because they can change while the confirmation is
		// open.
		if (!_GU.Bought)
		{
			int price = Database.GrenadePrice.SafePrice;

			if (Database.CanBuy(price))
			{
				Database.Buy(price);

				_GU.Bought = true;

				Save();
				Database.SaveGame();

				BlockUpgrades.SetActive(false);
				if (GoogleAnalytics.Analytics != null)
					GoogleAnalytics.Analytics.LogItem("Buy Grenade", "Grenade", "GrenadeItem", "Equipments", price, 0, TextManager.CurrencyCode);
			}
		}
	}
}
