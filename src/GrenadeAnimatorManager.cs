/*
 * Adds the Throw trigger to the shared enemy animator parameters.
 */
using UnityEngine;
using Skill.Framework;

public class GrenadeAnimatorManager : EnemyAnimatorManager {

	public TriggerParameter Throw { get; private set; }

	protected override void CreateParameters()
	{
		base.CreateParameters();
	    Throw = CreateTriggerParameter("Throw");
	}
}
