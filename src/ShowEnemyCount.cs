/*
 * For time-limit stages, shows the enemy count and starts an animation after StartDelay, once game
 * input is enabled; for other stages it deactivates itself at once. End passes a positive count to
 * DeadCount.Max before hiding.
 */
using UnityEngine;
using Skill.Framework;
using UnityEngine.UI;

public class ShowEnemyCount : MonoBehaviour 
{
    public DeadCount DeadCount;

    public GameObject Animation;

    public Text CountText;

    public float StartDelay = 4.0f;


    #region Implementation

    private TimeWatch _DelayTW;
    // Start is called before the first frame update
    void Start()
    {
        _EnemyCount = 0;
        Animation.SetActive(false);

        var stage = Database.GetSelectedItem(ItemType.Stage) as StageData;

        if (stage.CombatType == CombatType.TimeLimit)
        {
            _DelayTW.Begin(StartDelay, false);
            _EnemyCount = stage.CalcEnemyCount();
            CountText.text = TextManager.GetText(_EnemyCount);
        }
        else
        {
            End();
        }
    }


    void Update()
    {
        if (_DelayTW.IsEnabled)
        {
            // The timer keeps running while input is disabled, so this check repeats each frame
            // until input is enabled again.
            if (_DelayTW.IsOver)
            {
                if (GameInput.InputEnable)
                {
                    _DelayTW.End();
                    Animation.SetActive(true);
                }
            }
        }
    }

    public void End()
    {
        if (_EnemyCount > 0)
            this.DeadCount.Max = _EnemyCount;
        gameObject.SetActive(false);
    }

    private int _EnemyCount;
    #endregion

}
