/*
 * Holds serialized settings for a mission reported as MissionType.KillEnemy: an enemy count, a
 * time value and boolean flags for weapons and actions.
 */
using UnityEngine;

public class EnemyCounterMissionData : MissionData
{
    public int NumberOfEnemy = 1;

    public bool Bullet = true;

    public bool Grenade = true;

    public bool Mortar = true;

    public int KillDeltaTime = -1;

    public bool CanCover = true;

    public bool CanBooster = true;

    public bool CanDamage = true;

    public override MissionType MissionType
    {
        get { return MissionType.KillEnemy; }
    }
}
