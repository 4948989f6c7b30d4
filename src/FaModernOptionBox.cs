/*
 * Option box that replaces each option string with its localized text before the base Start runs.
 */
using Skill.Framework.ModernUI;
using UnityEngine;
using UnityEngine.UI;

public class FaModernOptionBox : ModernOptionBox
{
    protected override void Start()
    {
        for (int i = 0; i < Options.Length; i++)
        {
            Options[i] = TextManager.GetText(Options[i]);
        }
        base.Start();
    }
}
