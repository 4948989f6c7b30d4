/*
 * Deactivates its GameObject Delay seconds after each enable, so re-enabling restarts the
 * countdown.
 */
using Skill.Framework;
using UnityEngine;

public class DisableDelay : MonoBehaviour
{
    private TimeWatch _DelayTW;

    public float Delay = 25;

    void OnEnable()
    {
        _DelayTW.Begin(Delay);
    }

    void Update()
    {
        if (_DelayTW.IsEnabledAndOver)
        {
            _DelayTW.End();
            gameObject.SetActive(false);
        }
    }
}
