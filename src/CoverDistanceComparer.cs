/*
 * Orders covers by ascending Distance. One lazily created shared instance is used, and the private
 * constructor leaves Instance as the only way to get it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Skill.Framework;


public class CoverDistanceComparer : IComparer<Cover>
{
    static CoverDistanceComparer _Instance;
    CoverDistanceComparer() { }

    public static CoverDistanceComparer Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new CoverDistanceComparer();
            }
            return _Instance;
        }
    }

    public int Compare(Cover x, Cover y)
    {
        return x.Distance.CompareTo(y.Distance);
    }
}
