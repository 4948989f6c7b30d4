// Stand-in for the network-time component (global InternetTime): no network, so Sync() never syncs and
// the game shows its retry dialog. Only a test's own SetSynced call gives a network time.
using UnityEngine;

public class InternetTime : MonoBehaviour
{
    public bool IsBusy
    {
        get { return false; }
    }

    public bool IsSynced { get; private set; }
    public System.DateTime DateTime { get; private set; }

    public void Sync()
    {
    }

    // Test only (neither the game nor the start calls it): the network time has been fetched.
    public void SetSynced(System.DateTime dateTime)
    {
        DateTime = dateTime;
        IsSynced = true;
    }
}
