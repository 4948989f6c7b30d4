/*
 * Sets a weapon's damage, fire interval and clip size from per-level tables.
 */
using UnityEngine;
using Skill.Framework.Weapons;

public class WeaponUpgrade : MonoBehaviour
{
    public float[] Powers = new[] { 20f, 30f, 40f, 50f };
    public float[] FireIntervals = new[] { 0.12f, 0.1f, 0.08f, 0.06f };
    public int[] ClipSizes = new[] { 30, 40, 50, 60 };

    public virtual void Upgrade(Weapon weapon, int powerLevel, int rateOfFireLevel, int clipSizeLevel)
    {
        // Levels are clamped to the tables: level 7 gives power 50 and clip 60, level -1 gives 20
        // and 30. Damage also adds the controller's extra bullet damage.
        weapon.SelectedProjectile.InstantHitDamage = Powers[Mathf.Clamp(powerLevel, 0, Powers.Length - 1)] + GameController.Instance.GetExtraBulletDamage();
        weapon.SelectedProjectile.FireInterval = FireIntervals[Mathf.Clamp(rateOfFireLevel, 0, FireIntervals.Length - 1)];
        weapon.SelectedProjectile.ClipSize = ClipSizes[Mathf.Clamp(clipSizeLevel, 0, ClipSizes.Length - 1)];
    }
}
