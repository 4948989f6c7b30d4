/*
 * Describes a playable character: resource paths for its menu and in-game prefabs and weapon
 * sprite, stat percentages, energy levels and upgrade price tables. Both character getters load a
 * prefab from Resources and instantiate a new copy on every call. The player version also passes
 * this character's Id to GameClock.GoToGame. WeaponImage loads its sprite once and caches it, and
 * Optimize drops the cache so the next read loads it again.
 */
using System;
using UnityEngine;
using Skill.Framework;

public class CharacterData : ItemData
{
	public string PlayerCharacterPath = "Characters/PlayerCharacter";
	public string MenuCharacterPath = "Characters/MenuCharacter";
	public string WeaponImagePath = "Weapons/Weapon_Pic";
	private Sprite _WeaponImage;
	public float WPDamagePercent = 0.25f;
	public float LifePercent = 0.6f;
	public float SpreadPercent = 0.5f;
	public float SpeedPercent = 0.8f;
	public int[] MaxEnergyLevels = new int[] { 5, 6, 7, 8 };

	public int[] WpPowerPrices = new int[] { 100, 400, 1000 };
	public int[] WpRateOfFirePrices = new int[] { 100, 400, 1000 };
	public int[] WpClipSizePrices = new int[] { 100, 400, 1000 };
	public int[] EnergyPrices = new int[] { 100, 400, 1000 };

	public int MaxEnergy 
	{
		// The saved EnergyLevel indexes MaxEnergyLevels: with the default table, level 0 gives 5
		// and level 3 gives 8, and any level outside 0–3 throws.
		get { return this.MaxEnergyLevels[Database.GetCharacter(Id).EnergyLevel]; }
	}

	public GameObject GetMenuCharacter()
	{
		if (!string.IsNullOrEmpty(this.MenuCharacterPath)) 
		{
			// Resources.Load returns null for a missing path, and instantiating null throws.
			GameObject prefab = Resources.Load<GameObject>(this.MenuCharacterPath);
			return GameObject.Instantiate(prefab);
		}
		return null;
	}

	public GameObject GetPlayerCharacter()
	{
		if (!string.IsNullOrEmpty(this.PlayerCharacterPath))
		{
			GameObject prefab = Resources.Load<GameObject>(this.PlayerCharacterPath);
			// GameClock is told before the prefab is instantiated.
			GameClock.Instance.GoToGame(Id);
			return GameObject.Instantiate(prefab);
		}
		return null;
	}

	public Sprite WeaponImage 
	{ 
		get 
		{
			// A path that loads nothing leaves the cache null, so the load is tried again on the
			// next read.
			if (_WeaponImage == null && !string.IsNullOrEmpty(this.WeaponImagePath))
			{
				_WeaponImage = Resources.Load<Sprite>(this.WeaponImagePath);
			}
			return _WeaponImage;
		} 
	}

	public override void Optimize()
	{
		base.Optimize();
		_WeaponImage = null;
	}

	public override ItemType Type 
	{
		get { return ItemType.Character; }
	}
}
