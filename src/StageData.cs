/*
 * Holds a stage's settings and derives values from them. RequiredEnergy is the cost GameClock
 * charges on entry, GetDescription builds localized summary text, and CalcEnemyCount totals the
 * spawns across the waves.
 */
using UnityEngine;
using Skill.Framework;

public class StageData : ItemData
{
    public CombatType CombatType;
    public BoosterType Booster;
    public bool GrenadeReward;
    public bool MortarReward;

    [HideInInspector]
    public EnemyWave[] Waves;

    public int Number = 1;
    public int Xp = 1;
    public int Score = 50;
    public int Duration = 120;

    public AreaData Area { get; set; }

    public override ItemType Type { get { return ItemType.Stage; } }

    /// <summary>
    /// Hesaplanmis gerekli enerji miktari
    /// </summary>
    public int RequiredEnergy
    {
        get
        {
            // For example, Area.Id 3 with Resistance and a Duration of 300 gives 2 + 2 = 4, and
            // Area.Id 1 with Arena gives 5.
            var result = Area.Id - 1;

            if (CombatType == CombatType.Arena)
            {
                result += 5;
            }
            else if (CombatType == CombatType.Resistance)
            {
                // Integer division means durations under 150 seconds add nothing.
                result += (Duration / 150);
            }
            else
            {
                result += Waves.Length;
            }

            // The floor of 1 covers cases like Area.Id 1 with Resistance and a Duration of 120,
            // which would otherwise cost 0.
            return Mathf.Max(1, result);
        }
    }

    public string GetDescription()
    {
        switch (CombatType)
        {
            case CombatType.Normal:
                return string.Format(
                    Localization.Instance.GetText("StNormFormat", 2),
                    TextManager.GetText(Waves.Length));

            case CombatType.Arena:
                return Localization.Instance.GetText("StArena", 2);

            case CombatType.Resistance:
                return string.Format(
                    Localization.Instance.GetText("StResFormat", 2),
                    GetTimeFormat(Duration));

            case CombatType.TimeLimit:
                return string.Format(
                    Localization.Instance.GetText("StTimeFormat", 2),
                    TextManager.GetText(Waves.Length), GetTimeFormat(Duration));
        }
        // Reached for any combat type the switch does not list.
        return string.Empty;
    }

    private string GetTimeFormat(int time)
    {
        // Shows whole minutes, truncated, so 150 seconds shows as 2.
        return string.Format("{0}", time / 60);
    }

    public int CalcEnemyCount()
    {
        var result = 0;

        // Sums SpawnCount over every enemy entry of every wave, so an empty Waves gives 0.
        for (int i = 0; i < Waves.Length; i++)
        {
            foreach (var e in Waves[i].Enemies)
            {
                result += e.SpawnCount;
            }
        }

        return result;
    }
}
