/*
 * Keeps armor upgrade price tables as editable int arrays. On Awake, Power, ReloadTime and
 * ScoreFactor are turned into SafeInt arrays through the base helper Safe, and each getter turns
 * its array back with Unsafe.
 */
using Skill.Framework;

public class ArmorPriceData : ItemPriceData
{ 
	public int[] Power = new int[] { 100, 500, 1000 };
	public int[] ReloadTime = new int[] { 100, 500, 1000 };
	public int[] ScoreFactor = new int[] { 100, 500, 1000 };

	private SafeInt[] _SafeCharacterSpeed;
	private SafeInt[] _SafePower;
	private SafeInt[] _SafeReloadTime;
	private SafeInt[] _SafeScoreFactor;

	protected override void Awake()
	{
		base.Awake();
		_SafePower = Safe(Power);
		_SafeReloadTime = Safe(ReloadTime);
		_SafeScoreFactor = Safe(ScoreFactor);
	}

	/// <summary>
	/// Reads the array built in Awake, not the public Power field.
	/// </summary>
	public int[] GetSafePower() 
	{
		return Unsafe(_SafePower);
	}

	public int[] GetSafeReloadTime() 
	{
		return Unsafe( _SafeReloadTime);
	}

	public int[] GetSafeScoreFactor() 
	{
		return Unsafe(_SafeScoreFactor);
	}
}
