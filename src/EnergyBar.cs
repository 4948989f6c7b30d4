/*
 * Fill bar and number driven through the _CurrentValue lerp. SetValue clamps the value to at least
 * 0 and the maximum to at least 1, starts the lerp with the new value, and redraws at once if the
 * object is active. Update keeps redrawing while the lerp runs and ends it when it is over.
 * OnEnable redraws, so a bar set while inactive shows its state on activation.
 */
using Skill.Framework;
using UnityEngine;
using UnityEngine.UI;

public class EnergyBar : MonoBehaviour
{
    public Image Fill;
    public Text Text;

    private float _MaxValue = 1;
    private float _Value;

    private Lerp _CurrentValue;
    
    public void SetValue(float value, float maxValue)
    {
        _Value = Mathf.Max(0, value);
        // A maximum of at least 1 keeps the fill division away from zero; e.g. SetValue(5, 0)
        // draws 5 of 1, which Unity clamps to a full bar.
        _MaxValue = Mathf.Max(1, maxValue);

        _CurrentValue.Begin(_Value, 1f, true);
        if (gameObject.activeInHierarchy)
        {
            UpdateUI();
        }
    }

    private void OnEnable()
    {
        UpdateUI();
    }
    private void Update()
    {
        if (_CurrentValue.IsEnabled)
        {
            if (_CurrentValue.IsOver)
            {
                _CurrentValue.End();
            }
            UpdateUI();
        }
    }

    private void UpdateUI()
    {
        if (_MaxValue > 0)
        {
            if (Fill != null)
            {
                Fill.fillAmount = _CurrentValue.Value / _MaxValue;
            }
            if (Text != null)
            {
                // The number is truncated to whole units.
                UpdateText((int)_CurrentValue.Value, (int)_MaxValue);
            }
        }
    }

    private void UpdateText(int value, int maxValue)
    {
        if (Text != null)
        {
            Text.text = GetText(value, maxValue);
        }
    }


    /// <summary>
    /// Shows only the value, localized.
    /// </summary>
    public static string GetText(int value, int maxValue)
    {
        return TextManager.GetText(value);
    }
}
