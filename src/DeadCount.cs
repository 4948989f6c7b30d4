/*
 * Shows the game's dead count, or what remains of Max when Max is positive, and redraws only when
 * the count changes. Setting Max resets the cached count so the next Update redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeadCount : MonoBehaviour
{
    private Text _Text;
    private int _PreCount;
    private TextBonusController _BonusController;
    private int _Max;

    public int Max
    {
        get { return _Max; }
        set
        {
            _Max = value;
            _PreCount = -1;
        }
    }
    private void Awake()
    {
        _Text = GetComponent<Text>();
        _BonusController = GetComponent<TextBonusController>();
        _PreCount = -1;
    }

    void Update()
    {
        if (GameController.Instance != null)
        {
            if (_PreCount != GameController.Instance.DeadCount)
            {
                _PreCount = GameController.Instance.DeadCount;
                if (Max > 0)
                {
                    // E.g. Max 20 with 5 dead shows 15.
                    _Text.text = TextManager.GetText(Max - _PreCount);
                }
                else
                {
                    _Text.text = TextManager.GetText(_PreCount);
                }
                if (_BonusController != null)
                {
                    // The bonus effect plays on each change once the count is above 0, or on every
                    // redraw when Max is set, including the first.
                    if (_PreCount > 0 || Max > 0)
                    {
                        _BonusController.Bonus();
                    }
                }
            }
        }
    }
}
