using UnityEngine;
using Skill.Framework;

/// <summary>
/// What covers, animator states and pickers need from the player and the enemies.
/// </summary>
public interface IActor
{
    Transform transform { get; }
    Health Health { get; }
    AudioSource Audio { get; }
    int PersonId { get; }
    Cover CurrentCover { get; }
    Vector3 FireTarget { get; }

    void ReachedCover();
    void LeanState(bool lean, float delay);
    bool GoTowardCover(bool forward, float smoothingFactor);
}
