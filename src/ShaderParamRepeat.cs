/*
 * Scrolls a vector shader property over time. Its x and y components grow by SpeedU and SpeedY per
 * second, starting from zero each time the object is enabled.
 */
using UnityEngine;

public class ShaderParamRepeat : MonoBehaviour {
	Material _Material;
	int _Id;
	Vector4 _Value;

	public string Parameter = "_Factor";
	public float SpeedU = 0.1f;
	public float SpeedY = 0.1f;

	void Start() {
		_Id = Shader.PropertyToID(Parameter);
		// Reading renderer.material gives this renderer its own copy, so the scrolling does not
		// affect other objects that share the material.
		_Material = GetComponent<Renderer>().material;
	}

	void OnEnable () {
		_Value = Vector4.zero;
	}

	void Update() {
		_Value.x += Time.deltaTime * SpeedU;
		_Value.y += Time.deltaTime * SpeedY;
		_Material.SetVector(_Id, _Value);
	}
}
