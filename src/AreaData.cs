/*
 * Holds an area's tuning values and its child stages. On Awake it collects the StageData
 * components beneath it, sorts them by Number and points each one back to this area.
 * CompletedStages asks the Database about each stage, and GetStage looks a stage up by Id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Skill.Framework;
using Skill.Framework.AI;

public class AreaData : ItemData
{
	/// <summary>
	/// Assigned in Awake, so CompletedStages and GetStage need Awake to have run first.
	/// </summary>
	public StageData[] Stages { get; private set; }
	public int CompletedStages 
	{ 
		get 
		{
			int result = 0;
			for (int i = 0; i < Stages.Length; i++) 
			{
				// A stage counts when the Database does not report it as not completed before.
				if (!Database.IsStageNotCompletedBefore(Stages[i])) 
				{
					result++;
				}
			}
			return result;
		} 
	}
	public override ItemType Type { get { return ItemType.Area; } }
	public float ScoreFactor = 0.1f;
	public float XpFactor = 0.1f;
	public float EnemyHealthFactor = 0.1f;
	public float BaseEnemyHealth;
	public float FreeCoverChance = 0.7f;
	public string LevelName = "Level1";
	public int UnlockXpLevel = 1;
	public bool GunLight;

	public int ImageCount = 5;
	
	protected override void Awake() 
	{
		base.Awake();
		this.Stages = base.GetComponentsInChildren<StageData>();
		// Descending is never set here, so stages end up ascending by Number, e.g. 3,1,2 becomes
		// 1,2,3.
		Utility.QuickSort<StageData>(this.Stages, StageDataComparer.Instance);
		foreach (var item in this.Stages)
		{
			item.Area = this;
		}
	}

	public StageData GetStage(int id)
	{
		foreach (var item in this.Stages)
		{
			// Returns the first stage whose Id matches, or null if none does; Id is matched, not
			// the Number used for sorting.
			if (item.Id == id)
			{
				return item;
			}
		}
		return null;
	}

	private class StageDataComparer : IComparer<StageData> 
	{
		public StageDataComparer() { }

		private static StageDataComparer _Instance;
		public static StageDataComparer Instance 
		{
			get 
			{
				if (_Instance == null)
				{
					// Created on first access and shared by every area after that.
					_Instance = new StageDataComparer();
				}
				return _Instance;
			}
		}

		public bool Descending { get; set; }

		public int Compare(StageData x, StageData y)
		{
			if (Descending)
			{ 
				return y.Number.CompareTo(x.Number);
			}
			else
			{ 
				return x.Number.CompareTo(y.Number);
			}
		}
	}
}
