/// <summary>
/// Player lines in the clip field order of PlayerDialog; the int value indexes its 7 interval timers.
/// </summary>
public enum PlayerDialogType
{
    Happy = 0,
    SwatStart = 1,
    SwatEnd = 2,
    PainMedium = 3,
    PainSmall = 4,
    FragOut = 5,
    Dead = 6
}
