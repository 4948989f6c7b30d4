/*
 * A player controller that adds nothing to PlayerController.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.IO;

public class RobocopController : PlayerController
{

}
