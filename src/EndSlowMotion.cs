/*
 * Plays a slow-motion shot focused on an enemy. SlowTime saves the main camera's zoom, offset and
 * look angle and the player's rigidbody constraints. It then points the camera at the enemy's
 * head, freezes the player, raises a global slow-motion event and starts a timer. Update waits for
 * that timer, restores the saved values and eases the look angle back over 0.8 seconds. When that
 * second timer ends, the component disables itself. While the component is enabled, the camera's
 * look angle follows _LookAngle every frame.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.Audio;

[RequireComponent(typeof(AudioSource))]
public class EndSlowMotion : MonoBehaviour {
	public static EndSlowMotion Instance { get; private set; }

	public AudioClip SlowStartClip;
	public AudioClip SlowEndClip;

	private AudioSource _Audio;
	private TimeWatch _SlowTW;
	private TimeWatch _LookAngleTW;
	private PlayerCamera _Camera;
	private CameraShake _CameraShake;
	private IsometricCameraMotion _CameraMotion;
	private Rigidbody _PlayerRigidbody;
	private float _SavedZoomIn;
	private float _SavedLookAngle;
	private Vector3 _SavedCustomOffset;
	private RigidbodyConstraints _SavedConstraints;
	private LerpAngle _LookAngle;
	private Lerp3D _BulletPosition;
	private float _Duration;

	public float MotionTime = 3;
	public float CameraZoomIn = 2;
	public float CameraLookAngle = 35;
	public Vector3 CameraCustomOffset = new Vector3(0f, 1.5f, 0f);
	public float Damping = 2;

	void Awake() {
		Instance = this;
		_Audio = GetComponent<AudioSource>();
	}

    void Update() {
		
        // Phase one ends when the timer started in SlowTime expires; the else branch ends phase
        // two, the look-angle return.
        if (_SlowTW.IsEnabledAndOver) {
	        _SlowTW.End();

			if (_Camera != null) {
	            // Restore values
				_Camera.Damping *= 2;
				_Camera.ZoomIn = _SavedZoomIn;
				_Camera.CustomOffset = _SavedCustomOffset;
				_Camera.Target = ActorManager.Player.transform;
				_CameraMotion.enabled = true;
				_PlayerRigidbody.constraints = _SavedConstraints;

				// Return to saved look angle
	            _LookAngleTW.Begin(0.8f, false);
				// The return to the saved angle runs over _LookAngleTW.Length, the same 0.8
				// seconds as the timer, so the interpolation and the timer finish together.
				_LookAngle.Begin(_SavedLookAngle, _LookAngleTW.Length, true);
 			}
			
			Global.Instance.PlayOneShot(_Audio, SlowEndClip, SoundCategory.FX);

			// Resume music (if needed)
			if (GameMusicPlayer.Instance != null) {
				GameMusicPlayer.Instance.End();
			}
	    } else if (_LookAngleTW.IsEnabledAndOver) {
	        _LookAngleTW.End();
	        // Disabling stops Update until the next SlowTime call, which enables the component
	        // again.
	        enabled = false;
	    }
		
		if (_Camera != null) {
	        // Runs in both phases, so the camera keeps tracking the interpolated angle until the
	        // component disables itself.
	        _Camera.LookAngle = _LookAngle.Value;
		}
    }

	/// <summary>
	/// The camera components are looked up only on the first call, but the player's Rigidbody is
	/// fetched again on every call.
	/// </summary>
	public void SlowTime(EnemyController enemy) {
		if (_Camera == null) {
			_Camera = Camera.main.GetComponent<PlayerCamera>();
			_CameraShake = _Camera.GetComponent<CameraShake>();
			_CameraMotion = _Camera.GetComponent<IsometricCameraMotion>();
		}

        _PlayerRigidbody = ActorManager.Player.GetComponent<Rigidbody>();

		if (_CameraShake != null) {
			_CameraShake.StopShaking();
		}

		_SavedZoomIn = _Camera.ZoomIn;
		_SavedCustomOffset = _Camera.CustomOffset;
		_SavedConstraints = _PlayerRigidbody.constraints;
		_SavedLookAngle = _Camera.LookAngle;

		_Duration = MotionTime;

        _Camera.Target = enemy.Head;

		// Slow down camera motion
        _Camera.ZoomIn = CameraZoomIn;
        _Camera.CustomOffset = CameraCustomOffset;
		_Camera.Damping = Damping;
		_Camera.ZoomDamping = Damping;
		_Camera.OffsetDamping = Damping;
		_CameraMotion.enabled = false;

        // Look up a little
		_LookAngle.Begin(_SavedLookAngle, CameraLookAngle, _Duration * 0.6f);
		
		// Freeze player
        _PlayerRigidbody.constraints = RigidbodyConstraints.FreezeAll;
		
        // Update must run for the camera and player values to be restored, so the component is
        // enabled before the timers start.
        enabled = true;

        // Slow time
        Global.RaiseSlowMotion(this, new SlowMotionInfo() { Duration = _Duration + 0.1f, Pitch = 1, TimeScale = 0.1f});
        _SlowTW.Begin(_Duration);
		
		Global.Instance.PlayOneShot(_Audio, SlowStartClip, SoundCategory.FX);
    }
}
