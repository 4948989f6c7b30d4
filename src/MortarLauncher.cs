/*
 * Static entry point that spawns a mortar through the cache at a given point and fires it forward
 * and upward from the player's current cover.
 */
using UnityEngine;
using Skill.Framework.Managers;
using Skill.Framework.Weapons;

public class MortarLauncher : MonoBehaviour
{
    private static MortarLauncher _Instance;
    public GameObject MortarPrefab;
    public Vector3 MortarOffset = new Vector3(0, 0.2f, 0);

    void Awake()
    {
        _Instance = this;
    }

    public static void SpawnMortar(Vector3 position)
    {
        if (_Instance != null)
            if (_Instance.MortarPrefab != null)
            {
                GameObject go = Cache.Spawn(_Instance.MortarPrefab, position, _Instance.MortarPrefab.transform.rotation, true);
                Mortar mortar = go.GetComponent<Mortar>();
                // The offset is applied after spawning, so the mortar starts MortarOffset above
                // the requested point.
                mortar.transform.position = position + _Instance.MortarOffset;
                // Cover forward times 5 plus 5 up, normalized, gives a 45 degree launch when the
                // cover's forward is level.
                mortar.transform.forward = (ActorManager.Player.CurrentCover.transform.forward * 5 + new Vector3(0, 5, 0)).normalized;
                mortar.SoundLifeTime = true;
                mortar.Fire();
            }
    }
}
