// Replacement of the Skill framework's ModernOptionBox: picks one of its Options with next/previous
// buttons, shows it in a Text and raises SelectionChanged.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Skill.Framework.ModernUI
{
    public class ModernOptionBox : MonoBehaviour
    {
        public string[] Options = new string[0];
        public UnityEngine.UI.Text Label;
        public Button NextButton;
        public Button PreviousButton;
        [SerializeField]
        private int _SelectedIndex;

        public event EventHandler SelectionChanged;

        public int SelectedIndex
        {
            get { return _SelectedIndex; }
            set
            {
                value = Options.Length == 0 ? 0 : Mathf.Clamp(value, 0, Options.Length - 1);
                if (value == _SelectedIndex) return;
                _SelectedIndex = value;
                UpdateLabel();
                if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void Start()
        {
            if (NextButton != null) NextButton.onClick.AddListener(Next);
            if (PreviousButton != null) PreviousButton.onClick.AddListener(Previous);
            UpdateLabel();
        }

        /// <summary> The next option, round to the first after the last. </summary>
        public void Next() { if (Options.Length > 0) SelectedIndex = (_SelectedIndex + 1) % Options.Length; }
        public void Previous() { if (Options.Length > 0) SelectedIndex = (_SelectedIndex + Options.Length - 1) % Options.Length; }

        private void UpdateLabel()
        {
            if (Label != null && _SelectedIndex < Options.Length) Label.text = Options[_SelectedIndex];
        }
    }
}
