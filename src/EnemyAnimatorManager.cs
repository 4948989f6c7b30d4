using UnityEngine;
using Skill.Framework;

/// <summary>
/// Base animator parameters shared by all enemy types; derived managers add type-specific ones
/// after calling base.
/// </summary>
public class EnemyAnimatorManager : AnimatorManager {
	
	public BooleanParameter Run { get; private set; }
	public IntegerParameter Dead { get; private set; }
	public IntegerParameter CoverDirection { get; private set; }
	public IntegerParameter Posture { get; private set; }
	
	/// <summary>
	/// Parameter names must match the names in the animator controller.
	/// </summary>
	protected override void CreateParameters()
	{
		base.CreateParameters();
		
		Run = CreateBooleanParameter("Run");	
		Dead = CreateIntegerParameter("Dead");	
		CoverDirection = CreateIntegerParameter("CoverDirection");	
		Posture = CreateIntegerParameter("Posture");	
	}
}
