/*
 * Keeps a price and recharge costs as SafeInt copies made on Awake and exposes them as plain ints;
 * subclasses reuse Safe and Unsafe for their own arrays.
 */
using UnityEngine;
using Skill.Framework;

public class ItemPriceData : MonoBehaviour
{
    private SafeInt[] _SafeRecharges;

    private SafeInt _SafePrice;

    public int UnlockXp = 2;

    public int Price = 10000;

    public float Factor = 1.2f;

    public int[] Recharges = new int[] { 100, 1000, 10000 };

    public int SafePrice
    {
        get
        {
            return _SafePrice.Value;
        }
    }

    /// <summary>
    /// Inspector values are copied only here, so later changes to Price or Recharges do not reach
    /// SafePrice or GetSafeRecharges.
    /// </summary>
    protected virtual void Awake()
    {
        _SafePrice = Price;
        _SafeRecharges = Safe(Recharges);
    }

    protected SafeInt[] Safe(int[] arr)
    {
        var sArr = new SafeInt[arr.Length];

        for (int i = 0; i < arr.Length; i++)
        {
            sArr[i] = arr[i];
        }

        return sArr;
    }

    protected int[] Unsafe(SafeInt[] sArr)
    {
        // Each call builds a new array, so changes a caller makes to it do not reach the stored
        // SafeInt values.
        var arr = new int[sArr.Length];

        for (int i = 0; i < sArr.Length; i++)
        {
            arr[i] = sArr[i].Value;
        }

        return arr;
    }

    public int[] GetSafeRecharges()
    {
        return Unsafe(_SafeRecharges);
    }
}
