/// <summary>
/// Indices into ButtonSoundManager.Clips (2 is the buy sound Database plays).
/// </summary>
public static class ButtonSoundIndex
{
    public const int StageSelect = 3;
}
