/*
 * After StartUpDelay seconds, reads the selected stage's Id once and, for two specific Ids, asks
 * RewardFirstItems to show one of its two reward displays.
 */
using UnityEngine;
using Skill.Framework;

public class ShowFirstPlayedStageRewards : MonoBehaviour 
{
    public float StartUpDelay = 8f;
    private TimeWatch _TW;

    void Start()
    {
        _TW.Begin(StartUpDelay, false);
    }

    void Update()
    {
        if (_TW.IsEnabled)
        {
            if (_TW.IsOver)
            {
                _TW.End();

                // The component is disabled before the lookup, so the check runs only once even
                // when no reward applies.
                enabled = false;
                var id = Database.GetSelectedItem(ItemType.Stage).Id;
                if (id == 11006)
                {
                    if (RewardFirstItems.Instance != null)
                        RewardFirstItems.Instance.ShowFirstFiveLevels();
                }
                else if(id == 11011)
                {
                    if (RewardFirstItems.Instance != null)
                        RewardFirstItems.Instance.ShowFirstTenLevels();
                    
                }
            }
        }
    }
}
