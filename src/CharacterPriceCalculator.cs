/*
 * Component holding four base price values, each 2400, and a Factor of 1.1.
 */
using UnityEngine;
using Skill.Framework.AI;

public class CharacterPriceCalculator : MonoBehaviour 
{
	public int Energy = 2400;
	public int Power = 2400;
	public int RateOfFire = 2400;
	public int ClipSize = 2400;

	public float Factor = 1.1f;
}
