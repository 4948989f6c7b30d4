/*
 * Item whose Apply does nothing, so executing it only restarts its recharge timer; it holds
 * per-level damage, score and reload-speed factor tables.
 */
using UnityEngine;

public class ArmorItem : Item
{
    public float[] DamageFactors = new float[] { 1, 0.9f, 0.8f, 0.7f };
    public float[] ScoreFactors = new float[] { 1, 1.2f, 1.5f, 2f };
    public float[] ReloadSpeedFactor = new float[] { 1, 1.2f, 1.5f, 2f };

    protected override void Apply()
    {
    }
}
