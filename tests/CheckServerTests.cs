/*
 * Builds a menu holding a CheckServerDialog and an InternetTime component, then runs the engine
 * host with no synced network time and checks that the dialog stays on top with its retry buttons
 * showing. It then supplies a time through SetSynced, calls Check and runs one more step. After
 * that the dialog must be gone and Database.SaveTime must equal the supplied time. The database
 * and the string, clock and menu objects are built first, in the same order as the level setup in
 * EnemyTests.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The energy clock's guard: the menu waits for the network time and offers a retry until it comes.
/// </summary>
public class CheckServerTests : EngineTest
{
    [Fact]
    public void TheRetryStaysUntilTheNetworkTimeComesThenTheClockTakesIt()
    {
        // The database object is activated only after its character child and its Database
        // component are in place, so both are present when the Database component wakes.
        var database = new GameObject("Database");
        database.SetActive(false);
        var character = new GameObject("Character");
        character.transform.SetParent(database.transform);
        character.AddComponent<CharacterData>().Id = 1001;
        database.AddComponent<Database>();
        database.SetActive(true);
        new GameObject("Strings").AddComponent<TextManager>();
        new GameObject("GameClock").AddComponent<GameClock>();
        var menu = new GameObject("Menu").AddComponent<MenuManager>();
        var go = new GameObject("CheckServerDialog");
        go.transform.SetParent(menu.transform);
        var dialog = go.AddComponent<CheckServerDialog>();
        // The dialog's text, retry-button object and loading object are built here and assigned
        // directly; the Retry object is what the Buttons assertion below inspects.
        dialog.Description = go.AddComponent<Text>();
        dialog.Buttons = new GameObject("Retry");
        dialog.Loading = new GameObject("Loading");
        var time = go.AddComponent<InternetTime>();
        // One frame lets the new components start before the dialog is shown.
        EngineHost.Frame();

        menu.ShowDialog(dialog);
        EngineHost.Run(5);
        Assert.Same(dialog, menu.TopDialog);
        Assert.True(dialog.Buttons.activeSelf);

        // A fixed date lets the last assertion compare SaveTime for exact equality.
        var now = new DateTime(2030, 1, 2, 3, 4, 5);
        time.SetSynced(now);
        // Check is called directly, as the retry button would, instead of waiting for the dialog
        // to notice the time on its own.
        dialog.Check();
        EngineHost.Run(1);
        Assert.Null(menu.TopDialog);
        Assert.Equal(now, Database.SaveTime);
    }
}
