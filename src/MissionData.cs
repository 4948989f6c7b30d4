/*
 * Base for mission items: adds an XP value and fixes the item type to Mission.
 */
using UnityEngine;

public abstract class MissionData : ItemData
{
    public int XP = 100;

    public override ItemType Type
    {
        get { return ItemType.Mission; }
    }

    public abstract MissionType MissionType { get; }
}
