/*
 * Renders the attached camera with a replacement shader into an off-screen texture and saves the
 * result as a JPG or PNG file. TakeShot only sets a flag; LateUpdate saves the image, raises Shot
 * and holds further shots until no key is pressed. The render and read-back textures are recreated
 * when the size changes and destroyed together with the component.
 */
using System;
using System.IO;
using UnityEngine;
using Skill.Framework;

[RequireComponent(typeof(Camera))]
public class ProjectorGenerator : DynamicBehaviour {
	bool _TakeShot;
	bool _ShotTaked;
	RenderTexture _RenderTexture;
	Texture2D _ScreenShot;
	Camera _Camera;
	int _PreWidth, _PreHeight;
	
	public event EventHandler Shot;

	public string LastFileName { get; private set; }
	public string Directory = "C:/ScreenShots";
	public int Width = 2048;
	public int Height = 2048;
	public string ImageName = "Projector";
	public Shader Shader;
	public bool Jpg = true;

	/// <summary>
	/// LastFileName has already been set by SaveShot, so the log and the subscribers see the path
	/// that was just written.
	/// </summary>
	void OnShot() {
		Debug.Log(string.Format("Took projector to: {0}", LastFileName));
		if (Shot != null) {
			Shot(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Generates the file path: {Directory}/{ImageName}_{Width}x{Height}_{yyyy-MM-dd_HH-mm-ss}.{extension}
	/// </summary>
	protected virtual string GetNewFilePath(int width, int height) {
		// An empty ImageName is replaced in the field itself, so the default name also applies to
		// later shots.
		if (string.IsNullOrEmpty(ImageName)) {
			ImageName = "Projector";
		}
		// The timestamp has one-second resolution, so a second shot within the same second gets
		// the same path and replaces the earlier file.
		return Path.Combine(Directory, string.Format("{0}_{1}x{2}_{3}.{4}", ImageName, width, height, DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"), Jpg ? "jpg" : "png"));
	}

	/// <summary>
	/// Take screen shot of painter projector next frame 
	/// </summary>
	public void TakeShot() {
		_TakeShot = true;
	}

	void ValidateRenderTexture(int width, int height) {
		// Both textures are recreated only when the size differs from the last one or none exists
		// yet. Destroy is used in play mode and DestroyImmediate in the editor, where deferred
		// destruction is not processed.
		if (_PreWidth != width || _PreHeight != height || _RenderTexture == null) {
			if (_RenderTexture != null) {
				if (Application.isPlaying) {
					Destroy(_RenderTexture);
				} else {
					DestroyImmediate(_RenderTexture);
				}
			}
			if (_ScreenShot != null) {
				if (Application.isPlaying) {
					Destroy(_ScreenShot);
				} else {
					DestroyImmediate(_ScreenShot);
				}
			}
			_PreWidth = width;
			_PreHeight = height;
			_RenderTexture = new RenderTexture(_PreWidth, _PreHeight, 24);
			_ScreenShot = new Texture2D(_PreWidth, _PreHeight, TextureFormat.RGB24, false);
		}
	}

	protected override void GetReferences() {
		base.GetReferences();
		_Camera = GetComponent<Camera>();
	}

	void LateUpdate() {
		// After a shot, any pending request waits until every key is released, so a request made
		// while a key is still held fires only after release.
		if (_ShotTaked) {
			if (!Input.anyKey) {
				_ShotTaked = false;
			}
		} else if (_TakeShot) {
			SaveShot();
			_TakeShot = false;
			_ShotTaked = true;
			OnShot();
		}
	}

	void SaveShot() {
		ValidateRenderTexture(Width, Height);

		// An empty replacement tag makes the camera draw every object with Shader.
		_Camera.SetReplacementShader(Shader, string.Empty);

		_Camera.targetTexture = _RenderTexture;
		_Camera.Render();
		// ReadPixels copies from the active render texture, so it must be set here and cleared
		// afterwards. The read rectangle matches the Width by Height textures made above.
		RenderTexture.active = _RenderTexture;
		_ScreenShot.ReadPixels(new Rect(0, 0, Width, Height), 0, 0);

		// Restore work space back to Unity
		_Camera.targetTexture = null;
		RenderTexture.active = null;

		// Generating and writing image to harddisk
		byte[] bytes = null;
		if (Jpg) {
			bytes = _ScreenShot.EncodeToJPG();
		} else {
			bytes = _ScreenShot.EncodeToPNG();
		}

		LastFileName = GetNewFilePath(Width, Height);
		string dir = Path.GetDirectoryName(LastFileName);
		if (!System.IO.Directory.Exists(dir)) {
			System.IO.Directory.CreateDirectory(dir);
		}

		// The file is created with FileMode.Create, and an existing file with the same name is
		// removed first.
		if (File.Exists(LastFileName)) {
			File.Delete(LastFileName);
		}

		FileStream file = new FileStream(LastFileName, FileMode.Create, FileAccess.Write);
		BinaryWriter writer = new BinaryWriter(file);
		writer.Write(bytes);
		writer.Close();
		file.Close();
	}

	/// <summary>
	/// Releases the textures this component created before the base cleanup runs.
	/// </summary>
	protected override void OnDestroy() {
		if (_RenderTexture != null) {
			Destroy(_RenderTexture);
		}
		if (_ScreenShot != null) {
			Destroy(_ScreenShot);
		}
		base.OnDestroy();
	}
}
