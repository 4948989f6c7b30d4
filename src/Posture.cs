/// <summary>
/// Body posture; the int value goes to the animator, where 0 (Unknown) means not leaning.
/// </summary>
public enum Posture
{
    Unknown = 0,
    Standing = 1,
    Crouched = 2
}
