/*
 * Timed boosters share this base: each booster's Duration and recharge Period come from the saved
 * level of the selected booster, and the first use is ready at once. Execute starts a TimeWatch
 * for Duration and calls the subclass hook StartBooster. Update ends the watch and calls
 * EndBooster once the time runs out. While the booster runs, IsExecuting stops the inherited
 * recharge timer and ReadyPercent counts down the remaining effect time.
 */
using Skill.Framework;
using UnityEngine;

public abstract class BoosterItem : Item
{
    public bool IgnoreTimeScale;
    public float[] Durations = new float[] { 5f, 6f, 7f, 10f };
    public float Duration { get; protected set; }
    public abstract BoosterType BoosterType { get; }

    public override float ReadyPercent
    {
        get
        {
            // While running, the gauge shows time left: at 30% of the duration elapsed it reads
            // 0.7.
            if (IsExecuting)
            {
                return 1 - _BoosterTW.Percent;
            }
            return base.ReadyPercent;
        }
    }

    protected override void Start()
    {
        // The level is read for whichever booster is selected, not for this booster's own type.
        var boosterState = Database.GetBoosterState(Database.GetSelectedItemId(ItemType.Booster));
        // The index is clamped, so a saved level of 5 with four entries uses index 3 (10 seconds).
        Duration = Durations[Mathf.Clamp(boosterState.Level, 0, Durations.Length - 1)];
        Period = Periods[Mathf.Clamp(boosterState.Level, 0, Periods.Length - 1)];

        base.Start();
        // Adds a full Period to the timer after base.Start, so the booster is usable right away.
        ForceReady();
    }

    TimeWatch _BoosterTW;

    protected override void Apply()
    {
        _BoosterTW.Begin(Duration, IgnoreTimeScale);
        // Enables this component so that Update runs and can end the booster when the watch is
        // over.
        enabled = true;

        StartBooster();

        GameEvents.RaiseBoosterExecuted();
    }

    protected virtual void StartBooster()
    {
        IsExecuting = true;

        if (Hud.Instance != null)
        {
            Hud.Instance.ShowBoosterIndicator(true);
        }
    }

    protected virtual void EndBooster()
    {
        IsExecuting = false;

        if (Hud.Instance != null)
        {
            Hud.Instance.ShowBoosterIndicator(false);
        }
    }

    protected override void Update()
    {
        base.Update();

        // The base Update runs first; the timer does not advance there while IsExecuting is set.
        if (_BoosterTW.IsEnabledAndOver)
        {
            _BoosterTW.End();
            EndBooster();
        }
    }
}
