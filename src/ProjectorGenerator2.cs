/*
 * Holds a sun transform, a collider list and a shadow texture, with no behavior of its own.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ProjectorGenerator2 : MonoBehaviour {

	public Transform Sun;
	public Collider[] Colliders;
	public Texture2D ShadowTexture;
}
