/*
 * Extends the shared enemy animator parameters with a reload trigger and Fire and Fixed flags.
 */
using UnityEngine;
using Skill.Framework;


public class RpgAnimatorManager : EnemyAnimatorManager {


	public TriggerParameter Reload { get; private set; }
	public BooleanParameter Fire { get; private set; }
	public BooleanParameter Fixed { get; private set; }

	protected override void CreateParameters()
	{
		base.CreateParameters();
		Reload = CreateTriggerParameter("Reload");		
		Fire = CreateBooleanParameter("Fire");
		Fixed = CreateBooleanParameter("Fixed");
	}
}
