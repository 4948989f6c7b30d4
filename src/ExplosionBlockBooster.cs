/*
 * While active, the player ignores explosions and a barrier prefab is spawned on every player
 * cover of the current location. When the booster ends, both are undone. The cast assumes the
 * player's health component is a PlayerHealth.
 */
using Skill.Framework;
using UnityEngine;

public class ExplosionBlockBooster : BoosterItem
{
    public GameObject BarrierPrefab;
    private GameObject[] _Guards;

    public override BoosterType BoosterType
    {
        get { return global::BoosterType.ExplosionBlock; }
    }

    protected override void StartBooster()
    {
        base.StartBooster();
        ((PlayerHealth)ActorManager.Player.Health).IgnoreExplosion = true;

        if (LocationHost.CurrentLocation != null)
        {
            // One barrier per cover, placed at that cover's position; with no current location,
            // _Guards is left unchanged.
            _Guards = new GameObject[LocationHost.CurrentLocation.PlayerCovers.Covers.Length];
            for (int i = 0; i < _Guards.Length; i++)
            {
                _Guards[i] = Instantiate(BarrierPrefab);
                _Guards[i].transform.position
                    = LocationHost.CurrentLocation.PlayerCovers.Covers[i].transform.position;
            }
        }
    }

    protected override void EndBooster()
    {
        base.EndBooster();
        ((PlayerHealth)ActorManager.Player.Health).IgnoreExplosion = false;
        // Destroys the barriers created in StartBooster; the array is not cleared here.
        Utility.Destroy(_Guards);
    }
}
