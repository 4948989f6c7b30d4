/*
 * Player character that uses PlayerController as it is.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.Managers;


public class MarcusController : PlayerController {

}
