/// <summary>
/// Side an actor leans out of a cover; the int value goes to the animator (-1 left, 1 right, 0
/// facing forward).
/// </summary>
public enum CoverDirection
{
    Left = -1,
    Standing = 0,
    // Other names the files use for the forward-facing cover.
    Empty = Standing,
    Free = Standing,
    Center = Standing,
    Right = 1,
    LeftRight = 2
}
