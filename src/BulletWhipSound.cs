/*
 * Plays one random whip clip the first time the bullet comes near the main camera, through
 * Global's FX category when a Global exists.
 */
using Skill.Framework;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BulletWhipSound : MonoBehaviour
{
    public AudioClip[] Clips;
    /// <summary>
    /// Compared with a squared distance, so 0.2 means about 0.45 units.
    /// </summary>
    public float MaxDistance = 0.2f;

    private Transform _CameraTransform;
    private AudioSource _Audio;
    private bool _Played;

    void OnEnable()
    {
        _CameraTransform = Camera.main.transform;
        _Audio = GetComponent<AudioSource>();
        // Reset here so an object that is disabled and re-enabled can play again.
        _Played = false;
    }

    void Update()
    {
        if (_CameraTransform != null && !_Played)
            if (Vector3.SqrMagnitude(_CameraTransform.position - transform.position) < MaxDistance)
            {
                // Once per flight: the bullet stays in range for several frames.
                _Played = true;
                if (Global.Instance != null)
                    Global.Instance.PlayOneShot(_Audio, Clips[Random.Range(0, Clips.Length)], Skill.Framework.Audio.SoundCategory.FX);
                else
                    _Audio.PlayOneShot(Clips[Random.Range(0, Clips.Length)]);
            }
    }
}
