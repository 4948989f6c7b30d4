/*
 * Shows a fill gauge with a percent label, switching to FullColor and showing the Full object once
 * the value reaches 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialButton : MonoBehaviour 
{
    public Color FullColor;
    public Color FillColor;

    public Text Percent;

    public Image Fill;

    public GameObject Full;

    void Start()
    {
        Percent.text = string.Empty;
    }

    public void SetFill(float value)
    {
        // The label is rebuilt only when the floored percent changes; 0.456 gives 45. Because the
        // cached value starts at 0, values under 0.01 leave the label empty as Start set it.
        var percentValue = Mathf.FloorToInt(value * 100.0f);

        if (_PercentValue != percentValue)
        {
            _PercentValue = percentValue;
            Percent.text = string.Format("{0}%", TextManager.GetText(_PercentValue));
        }

        Fill.fillAmount = value;

        if (value >= 1.0)
        {
            Full.SetActive(true);
            Fill.color = FullColor;
        }
        else
        {
            Full.SetActive(false);
            Fill.color = FillColor;
        }
    }

    #region Implementation

    private int _PercentValue;

    #endregion
}
