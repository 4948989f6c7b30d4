/*
 * Animator parameters for a menu enemy: a Fear trigger and an Action integer that ChangeAction
 * sets to 1, 2 or 3 at random.
 */
using UnityEngine;
using Skill.Framework;

public class MenuEnemyAnimatorManager : AnimatorManager {
	
	public TriggerParameter Fear { get; private set; }
	IntegerParameter _Action;

	protected override void CreateParameters()
	{
		base.CreateParameters();
		
		Fear = CreateTriggerParameter("Fear");
		_Action = CreateIntegerParameter("Action");

	}

	void ChangeAction()
	{
	    _Action.Value = Random.Range(1,4);
	}

}
