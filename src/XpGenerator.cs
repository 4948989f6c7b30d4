/*
 * Holds start and increment values for score and XP, with no behavior of its own.
 */
using UnityEngine;

public class XpGenerator : MonoBehaviour {

	public int ScoreStart = 100;
	public int ScoreIncreament = 20;
	public int XpStart = 100;
	public int XpIncreament = 20;
}
