/*
 * A component that only holds a starting id, set in the inspector.
 */
using UnityEngine;

public class IdGenerator : MonoBehaviour {

	public int StartId;
}
