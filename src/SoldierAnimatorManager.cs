/*
 * Extends the shared enemy animator parameters with a lean integer, a fire flag and a reload
 * trigger.
 */
using UnityEngine;
using Skill.Framework;

public class SoldierAnimatorManager : EnemyAnimatorManager {

	public IntegerParameter Lean { get; private set; }
	public BooleanParameter Fire { get; private set; }
	public TriggerParameter Reload { get; private set; }
	
	protected override void CreateParameters()
	{
		base.CreateParameters();
		Lean = CreateIntegerParameter("Lean");	
		Fire = CreateBooleanParameter("Fire");	
		Reload = CreateTriggerParameter("Reload");
	}
}
