using UnityEngine;
using Skill.Framework;

/// <summary>
/// Singleton for commonly used pages in game
/// </summary>
public class SharedPages : MonoBehaviour
{
    // Gets the instance.
    public static SharedPages Instance { get; private set; }

    /// <summary>
    /// Buy Credits Page
    /// </summary>
    public BuyCreditsPage BuyPage;

    /// <summary>
    /// Settings Page
    /// </summary>
    public SettingPage SettingPage;

    /// <summary>
    /// Quit Dialog
    /// </summary>
    public Dialog QuitDialog;
    public Dialog Dialog;


    // Instance cache
    void Awake()
    {
        // The last instance to wake replaces any earlier one; there is no check for duplicates.
        Instance = this;
    }
}
