/*
 * Swaps the renderer's material to En at start unless the text manager reports Persian.
 */
using UnityEngine;
using Skill.Framework;

public class LocalizedMaterial : MonoBehaviour {
	public Material En;
	
	void Start() {
		if (!((TextManager)Localization.Instance).Persian) {
			var renderer = GetComponent<Renderer>();
			if (renderer != null) {
				renderer.material = En;
			}
		}
	}
}
