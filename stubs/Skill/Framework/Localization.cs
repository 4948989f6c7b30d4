// Replacement of the Skill framework's Localization: the texts of the selected language, loaded from
// the TextAsset "Strings/<language>" (lines "<table>\t<key>\t<text>", "\n" for a line break; blank
// lines and lines starting with '#' skipped).
using System.Collections.Generic;
using UnityEngine;

namespace Skill.Framework
{
    public class Localization : MonoBehaviour
    {
        public const int TableCount = 4;

        private readonly Dictionary<string, string>[] _Tables = new Dictionary<string, string>[TableCount];

        public static Localization Instance { get; private set; }
        public Language SelectedLanguage { get; private set; }

        protected virtual void Awake()
        {
            if (Instance == null) Instance = this;
        }

        protected virtual void OnDestroy()
        {
            if (Instance == this) Instance = null;
        }

        public void SelectLanguage(string name)
        {
            var asset = Resources.Load<TextAsset>("Strings/" + name);
            if (asset == null) Debug.LogWarning("No strings for language " + name);
            for (int i = 0; i < TableCount; i++) _Tables[i] = new Dictionary<string, string>();
            foreach (var raw in asset != null ? asset.text.Split('\n') : new string[0])
            {
                string line = raw.TrimEnd('\r');
                if (line.Length == 0 || line[0] == '#') continue;
                string[] parts = line.Split(new[] { '\t' }, 3);
                int table;
                if (parts.Length < 3 || !int.TryParse(parts[0], out table) || table < 0 || table >= TableCount) continue;
                _Tables[table][parts[1]] = parts[2].Replace("\\n", "\n");
            }
            SelectedLanguage = new Language(name);
        }

        /// <summary> The text of table 0; null when missing. </summary>
        public string GetText(string key) { return GetText(key, 0); }

        /// <summary> The text of the table (0 general, 1 help, 2 names, 3 tips); null when missing. </summary>
        public string GetText(string key, int index)
        {
            string text;
            var table = index >= 0 && index < TableCount ? _Tables[index] : null;
            return table != null && key != null && table.TryGetValue(key, out text) ? text : null;
        }

        public class Language
        {
            public string Name { get; private set; }
            public bool RightToLeft { get { return Name == "Persian"; } }

            public Language(string name) { Name = name; }
        }
    }
}
