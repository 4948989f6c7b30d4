using UnityEngine;

public class DP : ScriptableObject 
{
	public int I;
	public string[] P;
}
