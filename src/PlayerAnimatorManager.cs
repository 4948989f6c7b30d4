/*
 * Creates the player's animator parameters and exposes each as a typed property that other code
 * sets to drive the animator.
 */
using UnityEngine;
using Skill.Framework;


public class PlayerAnimatorManager : AnimatorManager
{
	
	public IntegerParameter CoverDirection { get; private set; }
	public IntegerParameter Posture { get; private set; }
	public IntegerParameter Lean { get; private set; }
	public BooleanParameter Run { get; private set; }
	public BooleanParameter Slip { get; private set; }
	public BooleanParameter Swat { get; private set; }	
	public BooleanParameter Grenade { get; private set; }
	public BooleanParameter Injure { get; private set; }
	public TriggerParameter Reload { get; private set; }
	public IntegerParameter DeadMode { get; private set; }
	public TriggerParameter Dead { get; private set; }

	public BooleanParameter Fire { get; private set; }	
	public FloatParameter RunFactor { get; private set; }
	public BooleanParameter ReloadCancel { get; private set; }
	public FloatParameter FireFactor { get; private set; }	
	public FloatParameter ReloadFactor { get; private set; }
	/// <summary>
	/// Must be set before CreateParameters runs; otherwise FireFactor is never created and stays
	/// null.
	/// </summary>
	public bool HasFireSpeed = false;


	protected override void CreateParameters()
	{
		base.CreateParameters();

		CoverDirection = CreateIntegerParameter("CoverDirection");		
		Posture = CreateIntegerParameter("Posture");	
		
		// DeadMode is an integer kept apart from the Dead trigger.
		DeadMode = CreateIntegerParameter("DeadMode");
		Lean = CreateIntegerParameter("Lean");		
		Run = CreateBooleanParameter("Run");		
		Slip = CreateBooleanParameter("Slip");		
		Swat = CreateBooleanParameter("Swat");		
		Grenade = CreateBooleanParameter("Grenade");		
		Reload = CreateTriggerParameter("Reload");		
		Injure = CreateBooleanParameter("Injure");		
		Fire = CreateBooleanParameter("Fire");		
		Dead = CreateTriggerParameter("Dead");			
		ReloadCancel = CreateBooleanParameter("ReloadCancel");			
		RunFactor = CreateFloatParameter("RunFactor");	
		
		ReloadFactor = CreateFloatParameter("ReloadFactor");	

		if(HasFireSpeed)
		{
			FireFactor = CreateFloatParameter("FireFactor");
		}
		

		
	}

	/// <summary>
	/// Adds no states of its own and keeps the base states as they are.
	/// </summary>
	protected override void CreateStates()
	{
		base.CreateStates();
	}

}
