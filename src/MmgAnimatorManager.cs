/*
 * Extends the shared enemy animator parameters with horizontal and vertical direction floats, a
 * walk flag and a reload trigger.
 */
using UnityEngine;
using Skill.Framework;

public class MmgAnimatorManager : EnemyAnimatorManager {

	public FloatParameter HDir { get; private set; }
	public FloatParameter VDir { get; private set; }
	public BooleanParameter Walk { get; private set; }
	public TriggerParameter Reload { get; private set; }
	
	protected override void CreateParameters()
	{
		base.CreateParameters();
		HDir   = CreateFloatParameter("HDir");	
		VDir   = CreateFloatParameter("VDir");	
		Walk   = CreateBooleanParameter("Walk");	
		Reload = CreateTriggerParameter("Reload");
	}
}
