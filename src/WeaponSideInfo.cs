/*
 * Stores local position and rotation vectors for right- and left-side placement.
 */
using UnityEngine;

public class WeaponSideInfo : MonoBehaviour
{
    public Vector3 RightLocalPosition;
    public Vector3 RightLocalRotation;
    public Vector3 LeftLocalPosition;
    public Vector3 LeftLocalRotation;
}
