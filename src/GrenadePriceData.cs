/*
 * Adds per-level damage values to the price data, copied into SafeInt form after the base Awake
 * and read back as plain ints.
 */
using UnityEngine;
using Skill.Framework;

public class GrenadePriceData : ItemPriceData
{
    private SafeInt[] _SafeDamages;

    public int[] Damages = new int[] { 100, 1000, 10000 };

    protected override void Awake()
    {
        base.Awake();

        _SafeDamages = Safe(Damages);
    }

    public int[] GetSafeDamages()
    {
        return Unsafe(_SafeDamages);
    }
}
