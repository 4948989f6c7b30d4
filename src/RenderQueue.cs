/*
 * Sets every material on the renderer to render queue Queue at start. Objects without a renderer
 * are left unchanged.
 */
using UnityEngine;
using Skill.Framework.Modules;

public class RenderQueue : MonoBehaviour {
	
	public int Queue = 1000;

	void Start() {
		var renderer = GetComponent<Renderer>();
		if (renderer != null) {
            // Reading renderer.materials gives this renderer its own material instances, so other
            // objects that share the materials keep their queue.
            foreach (Material m in renderer.materials) {
                m.renderQueue = Queue;
            }
        }
	}

}
