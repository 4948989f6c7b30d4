/*
 * Menu-scene character that alternates between hiding and peeking out on random timers. While it
 * peeks, the camera zooms in and an enemy's Fear trigger fires just before the peek ends. The
 * camera zooms back out between peeks, and an idle Break animation is triggered only in long quiet
 * gaps. Assigning AnimatorManager restarts the cycle with a 10 second wait, and null stops it and
 * disables the component.
 */
using Skill.Framework;
using Skill.Framework.Triggers;
using UnityEngine;

public class MenuCharacter : Controller
{
    public IsometricCameraMotionTrigger LeanMotion;
    public IsometricCameraTrigger LeanParams;
    public IsometricCameraMotionTrigger UnleanMotion;
    public IsometricCameraTrigger UnleanParams;
    public MenuEnemyAnimatorManager Enemy;
    public float PeekInterval = 30f;
    public float PeekTime = 2f;
    public DynamicShadowProjector.DrawTargetObject PlayerShadow;

    private MenuCharacterAnimatorManager _AnimatorManager;
    private TimeWatch _PeekTimeTW;
    private TimeWatch _FearTimeTW;
    private TimeWatch _BreakTimeTW;

    public MenuCharacterAnimatorManager AnimatorManager
    {
        get
        {
            return _AnimatorManager;
        }
        set
        {
            _AnimatorManager = value;
            if (_AnimatorManager != null)
            {
                _PeekTimeTW.Begin(10f);
                Enemy.Fear.Reset();
                _AnimatorManager.Peek.Value = false;

                // Reassigns the shadow projector's target through null after a new animator
                // manager is set.
                var tr = PlayerShadow.target;
                PlayerShadow.target = null;
                PlayerShadow.target = tr;

                enabled = true;
            }
            else
            {
                _PeekTimeTW.End();
                _FearTimeTW.End();
                enabled = false;
            }
            // Runs for both null and non-null assignments; true is passed as the fast flag.
            ZoomOut(true);
        }
    }



    protected override void GetReferences()
    {
        base.GetReferences();
        _AnimatorManager = GetComponent<MenuCharacterAnimatorManager>();
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {

        if (_AnimatorManager != null)
        {
            if (_FearTimeTW.IsEnabledAndOver)
            {
                _FearTimeTW.End();
                Enemy.Fear.Set();
            }

            if (_PeekTimeTW.IsEnabledAndOver)
            {
                // Ending a peek schedules the next one in [PeekInterval/2, PeekInterval), which is
                // 15 to 30 s by default, and zooms out with fast set to false.
                if (_AnimatorManager.Peek.Value)
                {
                    _PeekTimeTW.Begin(Random.Range(PeekInterval * 0.5f, PeekInterval));
                    _BreakTimeTW.End();
                    ZoomOut(false);
                }
                else
                {
                    // Starting a peek lasts [PeekTime/2, PeekTime), which is 1 to 2 s by default,
                    // and Fear is set 0.2 s before it ends.
                    _PeekTimeTW.Begin(Random.Range(PeekTime * 0.5f, PeekTime));
                    _FearTimeTW.Begin(_PeekTimeTW.Length - 0.2f);
                    ZoomIn();
                    Enemy.Fear.Reset();
                }
                // Peek is flipped after the branch, so the branch reads the state from before this
                // change.
                _AnimatorManager.Peek.Value = !_AnimatorManager.Peek.Value;
            }

            if (_AnimatorManager.HasBreak && _BreakTimeTW.IsOver)
            {

                // Break fires only when its watch was running, the character is hidden and more
                // than 5 s remain before the next peek.
                if (_BreakTimeTW.IsEnabled && !_AnimatorManager.Peek.Value && _PeekTimeTW.TimeLeft > 5f)
                {
                    _AnimatorManager.Break.Set();
                }

                // The integer overload is used, so the next break check falls 10 to 14 whole
                // seconds later.
                _BreakTimeTW.Begin(Random.Range(10, 15));
            }
        }

        base.Update();
    }

    private void ZoomIn()
    {
        if (LeanParams != null)
        {
            LeanParams.Apply();
        }
        if (LeanMotion != null)
        {
            LeanMotion.Apply(false);
        }
    }

    private void ZoomOut(bool fast)
    {
        if (UnleanParams != null)
        {
            UnleanParams.Apply();
        }
        if (UnleanMotion != null)
        {
            UnleanMotion.Apply(fast);
        }
    }
}
