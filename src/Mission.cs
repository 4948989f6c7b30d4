/*
 * Base for missions: subclasses subscribe to game events in HookEvents at Start and unsubscribe in
 * UnHookEvents on destroy and at the first outcome. Failed and Succeed report to the HUD by
 * Data.Id, and _Done makes only the first of them count.
 */
using Skill.Framework;
using UnityEngine;

public abstract class Mission: MonoBehaviour
{
    private bool _Done;
    public bool IsSucceed { get; private set; }

    public int Xp = 20;

    protected Mission()
        : base()
    { }

    void Start()
    {
        HookEvents();
    }

    void OnDestroy()
    {
        UnHookEvents();
    }

    public MissionData Data { get; set; }

    protected abstract void HookEvents();
    protected abstract void UnHookEvents();

    protected void Failed()
    {
        if (_Done)
            return;

        _Done = true;

        Hud.Instance.ShowMission(Data.Id, false);

        UnHookEvents();
    }

    protected void Succeed()
    {
        if (_Done)
            return;

        _Done = true;

        IsSucceed = true;

        Hud.Instance.ShowMission(Data.Id, true);

        UnHookEvents();
    }
}
