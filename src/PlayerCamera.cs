/*
 * Isometric camera that, on start, enables its bloom effect only when the bloom quality setting is
 * on.
 */
using Skill.Framework;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class PlayerCamera : IsometricCamera
{
    public PlayerCamera()
        : base()
    { }

    protected override void Start()
    {
        base.Start();

        BloomOptimized bloom = GetComponent<BloomOptimized>();
        if (bloom != null)
            bloom.enabled = Global.Instance.Settings.Quality.Bloom;
    }
}
