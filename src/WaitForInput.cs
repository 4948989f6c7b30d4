/*
 * Completion condition for a tutorial page, which Tutorials polls through IsDone. In SelectEnemy
 * mode it completes as soon as EnemyPicker has a selected enemy. Otherwise it waits for GameInput
 * to report Direction, forces the player to face PlayerDirection, and completes DelayDone seconds
 * later, deactivating its object if DeactiveOnDown is set.
 */
using UnityEngine;
using Skill.Framework;

public class WaitForInput : MonoBehaviour 
{
    public GameInput.InputDirection PlayerDirection;

    public float DelayDone;

    public GameInput.InputDirection Direction;
    
    public bool SelectEnemy;

    public bool DeactiveOnDown;

    private TimeWatch _DelayDoneTW;
        
    public bool IsDone { get; private set; }

    //--------------------------------------------------------------------------------

    private void Start()
    {
        IsDone = false;
    }

    private void Update()
    {
        if (SelectEnemy)
        {
            if (EnemyPicker.Instance != null && EnemyPicker.Instance.SelectedEnemy != null)
            {
                IsDone = true;
                enabled = false;
            }
        }
        else if (_DelayDoneTW.IsEnabled)
        {
            if (_DelayDoneTW.IsOver)
            {
                _DelayDoneTW.End();

                IsDone = true;

                enabled = false;

                if (DeactiveOnDown)
                {
                    gameObject.SetActive(false);
                }
            }
        }
        else if (Direction == GameInput.GetDirection())
        {
            _DelayDoneTW.Begin(DelayDone, true);

            if (ActorManager.Player != null)
            {
                ActorManager.Player.ForceDirection = PlayerDirection;
            }
        }
    }
}
