/*
 * A ScriptableObject asset, made from the Create menu, holding one string.
 */
using UnityEngine;

[CreateAssetMenu]
public class StringData : ScriptableObject
{
	public string Data;
}
