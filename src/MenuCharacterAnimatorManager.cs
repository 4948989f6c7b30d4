/*
 * Animator parameters for a menu character; Break is created only when HasBreak is set, and stays
 * null otherwise.
 */
using UnityEngine;
using Skill.Framework;

public class MenuCharacterAnimatorManager : AnimatorManager {
	
	public BooleanParameter Peek { get; private set; }
	public TriggerParameter Break { get; private set; }	

	public bool HasBreak = false;

	protected override void CreateParameters()
	{
		base.CreateParameters();
		
		Peek = CreateBooleanParameter("Peek");
		
		if(HasBreak)
			Break = CreateTriggerParameter("Break");

	}
}
