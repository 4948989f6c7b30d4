/*
 * Holds an ordered list of covers and gives each one its Manager back-reference on Awake. It
 * returns the array neighbour of a cover for a direction.
 */
using System;
using UnityEngine;
using Skill.Framework;

public class CoverManager : MonoBehaviour
{
    public Cover StartCover;
    public Cover[] Covers;

    void Awake()
    {
        foreach (var cover in Covers)
        {
            if (cover != null)
            {
                cover.Manager = this;
            }
        }
    }

    public Cover GetCover(Cover current, CoverDirection next)
    {
        int index = Covers.IndexOf(current);
        if (index == -1)
        {
            return null;
        }

        // Right moves to the next index and Left to the previous one. Other directions, an unknown
        // cover or an array end give null; for example, index 0 with Left.
        if (next == CoverDirection.Right && index < Covers.Length - 1)
        {
            return Covers[index + 1];
        }
        else if (next == CoverDirection.Left && index > 0)
        {
            return Covers[index - 1];
        }
        else
        {
            return null;
        }
    }
}
