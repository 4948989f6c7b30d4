// Stand-in for Unity's UnityEngine.UI.Slider: value is clamped to minValue..maxValue (rounded
// with wholeNumbers); a change of value raises onValueChanged, also when a new limit moves it.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float _MinValue;
        [SerializeField] float _MaxValue = 1;
        [SerializeField] float _Value;
        public bool wholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue { get { return _MinValue; } set { _MinValue = value; Set(_Value); } }
        public float maxValue { get { return _MaxValue; } set { _MaxValue = value; Set(_Value); } }
        public float value { get { return _Value; } set { Set(value); } }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, _MinValue, _MaxValue);
            if (wholeNumbers) v = (float)System.Math.Round(v);
            if (v == _Value) return;
            _Value = v;
            onValueChanged.Invoke(v);
        }
    }
}
