/*
 * Tests for the menu manager and its pages, run inside the engine test host. The helpers build
 * each object inactive and wire its children and fields first, so a component's wake-up only runs
 * once the test activates it. Each test then activates the manager and drives it through ShowPage,
 * dialogs or the Escape key. The three tests check order: a covered page hides before the next one
 * shows, a dialog closes before its accept handler runs, and the back key does nothing while a
 * dialog is open.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menu rules the main menu rests on: page stack, dialogs over pages, the back key.
/// </summary>
public class MenuTests : EngineTest
{
    /// <summary>
    /// Parents the new object under the component's transform, so every widget and page sits in the
    /// hierarchy below the object it belongs to.
    /// </summary>
    static GameObject Child(Component parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    // Blank widgets in the empty widget fields, as the scene fills them.
    static T Fill<T>(T c) where T : Component
    {
        // GetFields with no flags reads only public fields. Fields already set are skipped, so a
        // prefab assigned before Fill, such as SelectPrefab, is kept. Field types not matched
        // below, such as numbers, stay unset.
        foreach (var f in typeof(T).GetFields())
        {
            if (f.GetValue(c) != null)
                continue;
            if (f.FieldType == typeof(GameObject))
                f.SetValue(c, Child(c, f.Name));
            else if (f.FieldType == typeof(Transform))
                f.SetValue(c, Child(c, f.Name).transform);
            else if (f.FieldType == typeof(Transform[]))
                f.SetValue(c, new[] { Child(c, "Slot0").transform, Child(c, "Slot1").transform });
            else if (f.FieldType.Namespace == "UnityEngine.UI")
                f.SetValue(c, Child(c, f.Name).AddComponent(f.FieldType));
        }
        return c;
    }

    static T Page<T>(MenuManager menu, string name) where T : MenuPage
    {
        var go = Child(menu, name);
        // The page starts inactive, so it stays hidden until ShowPage activates it, and its own
        // wake-up waits until then.
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    // A manager as the scene holds it: it wakes once its pages are in place (Open).
    static T NewMenu<T>() where T : MenuManager
    {
        // These two are created active, so they are awake before the test activates the manager.
        new GameObject("Strings").AddComponent<TextManager>();
        new GameObject("GameClock").AddComponent<GameClock>();
        var go = new GameObject("Menu");
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Builds an area with a single Arena stage as its child. The stage id is the value the stage
    /// page is expected to list.
    /// </summary>
    static AreaData Area(Transform database, int id, int stageId)
    {
        var area = new GameObject("Area" + id);
        area.transform.SetParent(database);
        var data = area.AddComponent<AreaData>();
        data.Id = id;
        data.UnlockXpLevel = 0;
        var stage = new GameObject("Stage");
        stage.transform.SetParent(area.transform);
        var stageData = stage.AddComponent<StageData>();
        stageData.Id = stageId;
        stageData.CombatType = CombatType.Arena;
        return data;
    }

    [Fact]
    public void CoveredPageHidesBeforeTheNextPageShows()
    {
        var database = new GameObject("Database");
        // The database stays inactive while its areas are attached, so Database wakes with both
        // areas already under it.
        database.SetActive(false);
        Area(database.transform, 1, 11001);
        Area(database.transform, 2, 12001);
        database.AddComponent<Database>();
        database.SetActive(true);

        var menu = NewMenu<MainMenuManager>();
        var areaPage = Page<AreaSelectPage>(menu, "AreaSelectPage");
        areaPage.SelectPrefab = EngineHost.NewPrefab("AreaButton");
        areaPage.SelectPrefab.AddComponent<RectTransform>();
        Fill(areaPage.SelectPrefab.AddComponent<AreaSelectButton>());
        Fill(areaPage);
        var stagePage = Page<StageSelectPage>(menu, "StageSelectPage");
        stagePage.ItemPrefab = EngineHost.NewPrefab("StageItem");
        Fill(stagePage.ItemPrefab.AddComponent<StageItem>());
        Fill(stagePage);
        menu.gameObject.SetActive(true);

        menu.ShowPage(areaPage);
        areaPage.Select(2);
        // Next: the area page stores the area in its Hide, which the stage page reads in its Show.
        menu.ShowPage(stagePage);

        Assert.False(areaPage.gameObject.activeSelf);
        Assert.Equal(2, Database.GetSelectedItem(ItemType.Area).Id);
        // Example: selecting area 2 makes its only stage, 12001, the first entry in the stage
        // page's Content.
        Assert.Equal(12001, stagePage.Content.GetChild(0).GetComponent<StageItem>().Data.Id);
    }

    [Fact]
    public void DialogAcceptGoesBackBeforeItsHandlerRuns()
    {
        var menu = NewMenu<MenuManager>();
        var first = Page<MenuPage>(menu, "First");
        var next = Page<MenuPage>(menu, "Next");
        var dialog = Page<Dialog>(menu, "Dialog");
        menu.gameObject.SetActive(true);
        menu.ShowPage(first);

        // Starts as the dialog, so a null afterwards proves the handler ran and found no open
        // dialog.
        Dialog openInHandler = dialog;
        dialog.Show(() => { openInHandler = menu.TopDialog; menu.ShowPage(next); }, "Title", "Text");
        // Opening a dialog over a page leaves that page active.
        Assert.True(first.gameObject.activeSelf);
        Assert.Same(dialog, menu.TopDialog);
        dialog.Accept();

        Assert.Null(openInHandler);
        Assert.False(dialog.gameObject.activeSelf);
        Assert.Same(next, menu.TopPage);
        Assert.False(first.gameObject.activeSelf);
    }

    [Fact]
    public void BackKeyPopsAPageOnlyWhenNoDialogIsOpen()
    {
        GlobalSettings.FirstMenu = true;
        var menu = NewMenu<MainMenuManager>();
        var first = Page<MenuPage>(menu, "First");
        var second = Page<MenuPage>(menu, "Second");
        var dialog = Page<Dialog>(menu, "Dialog");
        menu.SecondPage = first;
        menu.gameObject.SetActive(true);
        EngineHost.Frame();
        menu.ShowPage(second);
        dialog.Show(null, string.Empty, string.Empty);

        // With a dialog open, Escape must leave both the page stack and the dialog unchanged.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Same(second, menu.TopPage);
        Assert.Same(dialog, menu.TopDialog);

        dialog.Cancel();
        // With the dialog cancelled, Escape pops the second page and reactivates the first.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Same(first, menu.TopPage);
        Assert.True(first.gameObject.activeSelf);

        // The last page stays.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Same(first, menu.TopPage);
    }
}
