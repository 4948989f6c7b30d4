/*
 * Spawns a barrier at each player cover of the current location when health falls to a quarter of
 * max, and destroys them all when the boost ends.
 */
using Skill.Framework;
using UnityEngine;

public class BarrierUtility : BaseUtility
{
    public GameObject BarrierPrefab;
    private GameObject[] _Guards;

	public BarrierUtility()
		: base()
    {}

    protected override void Apply()
    {
        if (LocationHost.CurrentLocation != null)
        {
            // One barrier per cover, so barrier i always stands at cover i.
            _Guards = new GameObject[LocationHost.CurrentLocation.PlayerCovers.Covers.Length];

            for (int i = 0; i < _Guards.Length; i++)
            {
                _Guards[i] = Instantiate(BarrierPrefab);
                _Guards[i].transform.position = LocationHost.CurrentLocation.PlayerCovers.Covers[i].transform.position;
            }
        }
    }

    protected override void End()
    {
        Skill.Framework.Utility.Destroy(_Guards);
        _Guards = null;
    }

    protected override float HealthPercent
    {
        get { return 0.25f; }
    }

    protected override int Index
    {
        // Slot 2 of Database.GetUtilities() must be true or BaseUtility disables this boost at
        // start.
        get { return 2; }
    }
}
