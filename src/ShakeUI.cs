/*
 * Shakes a UI element by offsetting its anchors by a random step every TickTime seconds, with the
 * offset shrinking linearly to zero over Duration. When the shake ends, the recorded anchors are
 * restored. BeginShake enables the component, and Update disables it once no shake is running.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Framework;

public class ShakeUI : MonoBehaviour 
{
    public RectTransform Transform;

    public float Duration = 1.0f;

    public float Strenght = .1f;

    public float TickTime = 0.02f;

    #region Implementation

    private TimeWatch _TW;
    private TimeWatch _TickTW;

    private Vector2 _AnchorMin;
    private Vector2 _AnchorMax;

    public void BeginShake()
    {
        // The anchors are recorded at the start so they can be restored exactly when the shake
        // ends; a shake begun while one runs keeps them, as the current ones are offset.
        if (!_TW.IsEnabled)
        {
            _AnchorMin = Transform.anchorMin;
            _AnchorMax = Transform.anchorMax;
        }
        _TW.Begin(Duration, false);

        this.enabled = true;
    }

    void Update()
    {
        if (_TW.IsEnabled)
        {
            if (_TW.IsOver)
            {
                _TW.End();

                Transform.anchorMin = _AnchorMin;
                Transform.anchorMax = _AnchorMax;
            }
            else
            {
                if (_TickTW.IsOver)
                {
                    _TickTW.Begin(TickTime, false);

                    // Integer Random.Range excludes its upper bound, so each axis moves by -1, 0
                    // or 1 times the fading strength; Strenght 0.1 at 25% of the shake gives
                    // offsets of up to 0.075 in anchor units.
                    int dirx = UnityEngine.Random.Range(-1, 2);
                    int diry = UnityEngine.Random.Range(-1, 2);

                    float percent = 1 - _TW.Percent;

                    Vector2 pos = new Vector2(dirx * percent * Strenght, diry * percent * Strenght);
                    Transform.anchorMin = _AnchorMin + pos;
                    Transform.anchorMax = _AnchorMax + pos;
                }
            }
        }
        else
        {
            this.enabled = false;
        }
    }
    #endregion

}
