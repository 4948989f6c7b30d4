/// <summary>
/// Kinds of catalogue item. The int value indexes the saved Profile.Selected, so Area stays 0 and
/// Stage stays 4.
/// </summary>
public enum ItemType
{
    Area = 0,
    Character = 1,
    Booster = 2,
    Mission = 3,
    Stage = 4
}
