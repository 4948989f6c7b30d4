using System.Collections.Generic;
using Skill.Framework;

/// <summary>
/// A stack of pages with a stack of dialogs over it. Only the top page is shown; a dialog lies over
/// the page without hiding it.
/// </summary>
public class MenuManager : DynamicBehaviour
{
    public MenuPage StartPage;
    public Dialog DefaultDialog;
    public FadingImage FadingImage;

    private List<MenuPage> _Pages = new List<MenuPage>();
    private List<Dialog> _Dialogs = new List<Dialog>();

    public MenuPage TopPage
    {
        get { return _Pages.Count > 0 ? _Pages[_Pages.Count - 1] : null; }
    }

    public Dialog TopDialog
    {
        get { return _Dialogs.Count > 0 ? _Dialogs[_Dialogs.Count - 1] : null; }
    }

    public int PageStackCount
    {
        get { return _Pages.Count; }
    }

    protected override void Awake()
    {
        base.Awake();
        // Every page and dialog below belongs to the nearest manager above it.
        foreach (var page in GetComponentsInChildren<MenuPage>(true))
        {
            var t = page.transform;
            while (t.GetComponent<MenuManager>() == null)
            {
                t = t.parent;
            }
            if (t == transform)
            {
                page.Menu = this;
            }
        }
    }

    /// <summary>
    /// The covered page is hidden before the new one is shown; a page is stacked only once.
    /// </summary>
    public virtual void ShowPage(MenuPage page)
    {
        if (page == null)
        {
            return;
        }
        if (TopPage != null)
        {
            TopPage.Hide();
        }
        _Pages.Remove(page);
        _Pages.Add(page);
        page.Menu = this;
        page.Show();
    }

    public virtual void ShowDialog(Dialog dialog)
    {
        if (dialog == null)
        {
            return;
        }
        _Dialogs.Remove(dialog);
        _Dialogs.Add(dialog);
        dialog.Menu = this;
        dialog.Show();
    }

    /// <summary>
    /// Closes the top dialog, or else pops the top page and shows the one below again.
    /// </summary>
    public virtual void Back()
    {
        if (_Dialogs.Count > 0)
        {
            var dialog = TopDialog;
            _Dialogs.RemoveAt(_Dialogs.Count - 1);
            dialog.Hide();
        }
        else if (_Pages.Count > 0)
        {
            var page = TopPage;
            _Pages.RemoveAt(_Pages.Count - 1);
            page.Hide();
            if (TopPage != null)
            {
                TopPage.Show();
            }
        }
    }

    public void Clear()
    {
        var dialogs = _Dialogs.ToArray();
        var page = TopPage;
        _Dialogs.Clear();
        _Pages.Clear();
        for (int i = dialogs.Length - 1; i >= 0; i--)
        {
            dialogs[i].Hide();
        }
        if (page != null)
        {
            page.Hide();
        }
    }
}
