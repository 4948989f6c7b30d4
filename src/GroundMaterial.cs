/// <summary>
/// Ground under the player; indexes the step-sound groups of FootStepSoundManager.
/// </summary>
public enum GroundMaterial
{
    Dirt = 0,
    Water = 1,
    Metal = 2,
    Wood = 3
}
