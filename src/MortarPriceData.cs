/*
 * Extends grenade price data with a counts array, converted to SafeInt after the base Awake and
 * returned as plain ints.
 */
using UnityEngine;
using Skill.Framework;

public class MortarPriceData : GrenadePriceData
{
    private SafeInt[] _SafeCounts;

    public int[] Counts = new int[] { 1000, 10000 };

    protected override void Awake()
    {
        base.Awake();

        _SafeCounts = Safe(Counts);
    }

    public int[] GetSafeCounts()
    {
        return Unsafe(_SafeCounts);
    }
}
