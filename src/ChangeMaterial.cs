/*
 * Holds three source materials and one destination material set in the inspector.
 */
using UnityEngine;

public class ChangeMaterial : MonoBehaviour
{
    public Material Source1;
    public Material Source2;
    public Material Source3;
    public Material Dest;
}
