/*
 * A cover manager that also lists enemy start transforms.
 */
using UnityEngine;
using Skill.Framework;

public class SpawnLocation : CoverManager
{
    public Transform[] EnemyStarts;
    public SpawnLocation()
        : base()
    {}
}
