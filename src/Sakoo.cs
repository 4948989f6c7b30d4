/*
 * Holds an array of Slots transforms; it has no behaviour.
 */
using UnityEngine;

public class Sakoo : MonoBehaviour
{
    public Transform[] Slots;
}
