/*
 * Holds the scene's locations and chooses the current one each time NextLocation is called,
 * keeping the previous one in PreLocation. Arena stages cycle through every location in order.
 * Other stages step through the stage's waves and use each wave's location index. The static
 * accessors go through Instance, which Awake sets.
 */
using UnityEngine;

public class LocationHost : MonoBehaviour
{
    public static LocationHost Instance { get; private set; }
    public Location[] Locations;
    private Location _CurrentLocation;
    private Location _PreLocation;
    private StageData _Stage;
    private int _LocationIndex;

    public static Location CurrentLocation
    {
        get { return Instance._CurrentLocation; }
    }

    public static Location PreLocation
    {
        get { return Instance._PreLocation; }
    }

    public int TestLocation = -1;

    private void Awake()
    {
        Instance = this;
        _Stage = Database.GetSelectedItem(ItemType.Stage) as StageData;
        // Starting at -1 makes the first NextLocation select index 0.
        _LocationIndex = -1;
    }

    public static void NextLocation()
    {
        Instance._PreLocation = Instance._CurrentLocation;

        if (Instance._Stage.CombatType == CombatType.Arena)
        {
            if(Instance._LocationIndex < 0)
            {
                Instance._LocationIndex = -1;
            }
            Instance._LocationIndex++;
            // Arena wraps around: with 3 locations the order is 0, 1, 2, 0 and so on.
            Instance._LocationIndex = Instance._LocationIndex % Instance.Locations.Length;
            Instance._CurrentLocation = Instance.Locations[Instance._LocationIndex];
        }
        else
        {
            Instance._LocationIndex++;
            Instance._LocationIndex = Instance._LocationIndex % Instance._Stage.Waves.Length;
            // A wave's location index is wrapped by the location count: with 2 locations, a wave
            // at index 2 uses location 0.
            Instance._CurrentLocation = Instance.Locations[Instance._Stage.Waves[Instance._LocationIndex].Location % Instance.Locations.Length];
        }
    }
}
