/// <summary>
/// Shows the high-score list of a Scoreboard when it opens, and submits the player's score to it.
/// </summary>
public abstract class ScoreboardPage : MenuPage
{
    // The board to talk to; the one on this object when not set.
    public Scoreboard Board;

    protected abstract string Id { get; }
    protected abstract void EnablePage(bool enable);
    protected abstract void ShowError(string error);
    // Null aborts the submit.
    protected abstract Scoreboard.Field[] GetPostFields();
    protected abstract void UpdateList(string data);

    protected override void GetReferences()
    {
        base.GetReferences();
        if (Board == null)
        {
            Board = GetComponent<Scoreboard>();
        }
    }

    public override void Show()
    {
        base.Show();
        Refresh();
    }

    public void Refresh()
    {
        EnablePage(false);
        Board.Get(Id, Done);
    }

    /// <summary>
    /// Posts the page's fields; the list is fetched again once the post succeeds.
    /// </summary>
    public void Submit()
    {
        var fields = GetPostFields();
        if (fields == null)
        {
            return;
        }
        Board.Post(fields, data =>
        {
            if (data != null)
            {
                Refresh();
            }
            else
            {
                Done(null);
            }
        });
        // Disabled once the post is on its way; the answer comes on a later frame.
        EnablePage(false);
    }

    private void Done(string data)
    {
        EnablePage(true);
        if (data == null)
        {
            ShowError(Board.Error);
        }
        else
        {
            UpdateList(data);
        }
    }
}
