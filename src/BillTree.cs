/*
 * Holds one inspector-set Offset value and has no behaviour.
 */
using UnityEngine;

public class BillTree : MonoBehaviour
{
    public float Offset;
}
