// Stand-in for I2 Localization (I2.Loc): current language, term translations from Resources/I2Terms.csv, and the Localize/SetLanguage components.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static string currentLanguage;
        static List<string> languages;
        static Dictionary<string, string[]> terms;

        public static event Action OnLocalizeEvent;

        public static string CurrentLanguage
        {
            get { LoadTerms(); return currentLanguage; }
            set
            {
                // a language without terms is not taken
                LoadTerms();
                if (!languages.Contains(value)) return;
                currentLanguage = value;
                foreach (Localize localize in Localize.active.ToArray())
                {
                    localize.OnLocalize();
                }
                if (OnLocalizeEvent != null) OnLocalizeEvent();
            }
        }

        // The term's text in the current language; null when the term or language is missing.
        public static string GetTranslation(string term)
        {
            LoadTerms();
            string[] row;
            int column = languages.IndexOf(currentLanguage);
            if (term == null || column < 0 || !terms.TryGetValue(term, out row) || column >= row.Length) return null;
            return row[column];
        }

        // Header "Key,<language>,..." then one "term,<translation>,..." row per term; the first language is the starting one.
        static void LoadTerms()
        {
            if (terms != null) return;
            terms = new Dictionary<string, string[]>();
            languages = new List<string>();
            TextAsset csv = Resources.Load<TextAsset>("I2Terms");
            if (csv == null) return;
            string[] lines = csv.text.Replace("\r", "").Split('\n');
            languages.AddRange(lines[0].Split(',')[1..]);
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split(',');
                if (cells.Length > 1) terms[cells[0]] = cells[1..];
            }
            if (currentLanguage == null && languages.Count > 0) currentLanguage = languages[0];
        }
    }

    public static class ScriptLocalization
    {
        public static string Get(string Term)
        {
            return LocalizationManager.GetTranslation(Term);
        }
    }

    // Localizes its object's Text with its Term whenever the language changes.
    public class Localize : MonoBehaviour
    {
        internal static readonly List<Localize> active = new List<Localize>();

        public static string MainTranslation;

        public string Term;

        void OnEnable()
        {
            active.Add(this);
            OnLocalize();
        }

        void OnDisable()
        {
            active.Remove(this);
        }

        public void OnLocalize()
        {
            if (string.IsNullOrEmpty(Term)) return;
            MainTranslation = LocalizationManager.GetTranslation(Term);
            Text text = GetComponent<Text>();
            if (text != null && MainTranslation != null) text.text = MainTranslation;
            gameObject.SendMessage("OnModifyLocalization", SendMessageOptions.DontRequireReceiver);
        }
    }

    // Makes its _Language the current language.
    public class SetLanguage : MonoBehaviour
    {
        public string _Language;

        public void ApplyLanguage()
        {
            LocalizationManager.CurrentLanguage = _Language;
        }
    }
}
