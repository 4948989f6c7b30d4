/// <summary>
/// Price data with one extra integer, UnlockCharacter, defaulting to 4.
/// </summary>
public class ChangeCharacterPriceData : ItemPriceData
{ 
	public int UnlockCharacter = 4;
}
