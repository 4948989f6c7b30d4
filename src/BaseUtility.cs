using UnityEngine;
using Skill.Framework;

/// <summary>
/// Low-health boost, applied once when current health drops to MaxHealth * HealthPercent or below,
/// and ended Duration seconds later. For example, 100 max at 0.25 triggers at 25.
/// </summary>
public abstract class BaseUtility : MonoBehaviour
{
    private bool _Applied;
    private TimeWatch _DurationTW;

    public float Duration = 5;

    protected BaseUtility()
		: base()
    { }

    void Start()
    {
        // When not owned, Update stops running, so Apply never happens.
        if (!Database.GetUtilities()[Index])
            enabled = false;
    }

    void Update()
    {
        if (!_Applied)
            if (ActorManager.Player != null)
            {
                float threshold = ActorManager.Player.Health.MaxHealth * HealthPercent;

                if (ActorManager.Player.Health.CurrentHealth <= threshold)
                {
                    Apply();
                    _Applied = true;
                    enabled = true;
                    _DurationTW.Begin(Duration);
                }
            }

        if (_DurationTW.IsEnabledAndOver)
        {
            _DurationTW.End();
            End();
        }
    }

    protected abstract float HealthPercent { get; }
    protected abstract int Index { get; }

    protected abstract void Apply();
    protected abstract void End();
}
