/*
 * Booster item whose Awake copies the Prices table into SafePrices one element at a time, so
 * SafePrices has the same length as Prices.
 */
using System;
using UnityEngine;
using Skill.Framework;

public class BoosterData : ItemData
{
	public BoosterType BoosterType;
	public string UpgradeDesc = string.Empty;
	public float Factor = 1.2f;
	public int[] Prices = new int[] {  1000, 10000, 20000, 30000 };

	public SafeInt[] SafePrices { get; private set; }
	public override ItemType Type 
	{
		get { return ItemType.Booster; }
	}

	protected override void Awake() 
	{
		base.Awake();
		this.SafePrices = new SafeInt[this.Prices.Length];
		for (int i = 0; i < this.Prices.Length; i++) 
		{
			// Each int is converted implicitly to SafeInt on assignment.
			this.SafePrices[i] = this.Prices[i];
		}
	}
}
