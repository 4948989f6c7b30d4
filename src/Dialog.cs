using UnityEngine;
using UnityEngine.UI;

public class Dialog : MenuPage
{
    public Text Title, Description;

    private AcceptDialogHandler _AcceptHandler;
    public void Accept()
    {
        // The dialog closes before the handler runs, so the handler can open another page.
        Menu.Back();
        var handler = _AcceptHandler;
        // Cleared before it runs, so that a later Accept cannot run a stale handler again while a
        // handler that shows this dialog again keeps the one it sets.
        _AcceptHandler = null;
        if (handler != null)
        {
            handler();
        }
    }

    public void Cancel()
    {
        Menu.Back();
    }

    public void Show(AcceptDialogHandler acceptHandler, string title, string description)
    {
        _AcceptHandler = acceptHandler;
        if (Description != null)
        {
            Description.text = description;
        }
        if (Title != null)
        {
            Title.text = title;
        }
        Menu.ShowDialog(this);
    }
    public delegate void AcceptDialogHandler();
}
