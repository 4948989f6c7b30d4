using System.Collections.Generic;
using UnityEngine;
using Skill.Framework;

/// <summary>
/// Keeps the player and the enemies as their controllers wake and go (GlobalSettings registers it
/// with Global) and answers the game's questions about them.
/// </summary>
public class ActorManager : IControllerManager
{
    // Dead bodies left lying; DestroyDeadBodies removes the oldest beyond this count.
    public static int MaxDeadBodies = 3;

    private static PlayerController _Player;
    private static List<EnemyController> _Enemies = new List<EnemyController>();
    private static bool _Fake;
    private static Vector3 _FakeFireTarget;
    private static Cover _FakeCover;

    public ActorManager()
    {
        // A new Global starts with no actors.
        _Player = null;
        _Enemies.Clear();
        _Fake = false;
    }

    public void Add(Controller controller)
    {
        if (controller is PlayerController)
        {
            // A new character replaces the old one before the old one is destroyed.
            _Player = (PlayerController)controller;
        }
        else if (controller is EnemyController && !_Enemies.Contains((EnemyController)controller))
        {
            _Enemies.Add((EnemyController)controller);
        }
    }

    public void Remove(Controller controller)
    {
        if (ReferenceEquals(controller, _Player))
        {
            _Player = null;
        }
        _Enemies.RemoveAll(e => ReferenceEquals(e, controller));
    }

    public static PlayerController Player { get { return _Player; } }

    /// <summary>
    /// While enemies are faked, they aim at the cover and body point the player had when it began.
    /// </summary>
    public static Cover PlayerCover
    {
        get { return _Fake ? _FakeCover : (_Player != null ? _Player.CurrentCover : null); }
    }

    public static Vector3 PlayerFireTarget
    {
        get { return _Fake ? _FakeFireTarget : (_Player != null ? _Player.FireTarget : Vector3.zero); }
    }

    public static void FakeEnemies(bool fake)
    {
        _Fake = fake && _Player != null;
        if (_Fake)
        {
            _FakeFireTarget = _Player.FireTarget;
            _FakeCover = _Player.CurrentCover;
        }
    }

    private static bool IsAlive(EnemyController e)
    {
        return e != null && !e.Health.IsDead;
    }

    public static int EnemyAliveCount
    {
        get { return _Enemies.FindAll(IsAlive).Count; }
    }

    public static IEnumerable<IActor> AliveEnemies()
    {
        // A copy, so enemies that wake or go meanwhile don't break the caller's loop.
        return _Enemies.FindAll(IsAlive).ToArray();
    }

    public static IActor GetRandomAliveEnemy()
    {
        var alive = _Enemies.FindAll(IsAlive);
        return alive.Count > 0 ? alive[Random.Range(0, alive.Count)] : null;
    }

    /// <summary>
    /// Kills every living enemy (the player's last stand).
    /// </summary>
    public static void KillAllEnemies()
    {
        foreach (var e in _Enemies.FindAll(IsAlive))
        {
            e.Events.RaiseDamage(_Player, new DamageEventArgs(1000000));
        }
    }

    public static void DestroyDeadBodies()
    {
        var dead = _Enemies.FindAll(e => e != null && e.Health.IsDead);
        dead.Sort((a, b) => a.DeadTime.CompareTo(b.DeadTime));
        for (int i = 0; i < dead.Count - MaxDeadBodies; i++)
        {
            Object.Destroy(dead[i].gameObject);
        }
    }

    public static void DestroyAllDeadBodies()
    {
        foreach (var e in _Enemies.FindAll(e => e != null && e.Health.IsDead))
        {
            Object.Destroy(e.gameObject);
        }
    }
}
