/*
 * Base for usable items with a recharge timer. The timer counts up by frame time while the item is
 * not executing and game input is enabled. IsReady and ReadyPercent compare the timer with Period.
 * Execute resets the timer and then calls the subclass's Apply.
 */
using UnityEngine;

public abstract class Item : MonoBehaviour
{
    public float[] Periods = new float[] { 10, 10, 10, 10 };
    public float Period { get; protected set; }

    float _Timer;

    private void Awake()
    {
        // Awake runs before Start, so the Period values subclasses choose in Start replace this
        // default.
        Period = Periods[0];
    }

    protected virtual void Start()
    {
    }

    public bool IsReady
    {
        get
        {
            // The timer must reach Period.
            return _Timer >= Period;
        }
    }

    public virtual float ReadyPercent
    {
        // Fraction of the period elapsed, clamped: 4 s into a 10 s period gives 0.4.
        get { return Mathf.Clamp01(_Timer / Period); }
    }

    public bool IsExecuting
    {
        get;
        protected set;
    }

    private void Reschedule()
    {
        _Timer = 0f;
    }

    public void Execute()
    {
        // The timer is reset before Apply, so Apply can also set IsExecuting to hold the recharge.
        Reschedule();
        Apply();
    }

    protected abstract void Apply();

    protected virtual void Update()
    {
        if (!IsExecuting && GameInput.InputEnable)
        {
            _Timer += Time.deltaTime;
        }
    }

    public void ForceReady()
    {
        // Adds rather than sets, so any progress already made is kept on top of a full period.
        _Timer += Period;
    }
}
