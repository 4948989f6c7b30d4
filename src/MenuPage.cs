using Skill.Framework;

/// <summary>
/// A page or dialog of a MenuManager. Show activates its GameObject and Hide deactivates it.
/// </summary>
public class MenuPage : DynamicBehaviour
{
    // Whether the credits panel shows while this page is on top.
    public bool Credits;

    // The manager this page belongs to; set before the page is first shown.
    public MenuManager Menu { get; set; }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Back()
    {
        Menu.Back();
    }
}
