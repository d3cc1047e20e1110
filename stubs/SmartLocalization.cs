// SmartLocalization replacement: loads the game's language file (resx-style XML) for a culture code and looks keys up in it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager : MonoBehaviour
    {
        static LanguageManager instance;
        Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance => instance ? instance : instance = new GameObject("LanguageManager").AddComponent<LanguageManager>();

        public static void SetDontDestroyOnLoad() => DontDestroyOnLoad(Instance.gameObject);

        public void ChangeLanguage(string languageCode)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Languages", "Language." + languageCode + ".resx");
            texts = XDocument.Load(file).Root.Elements("data").ToDictionary(d => (string)d.Attribute("name"), d => (string)d.Element("value"));
        }

        public string GetTextValue(string key) => texts.TryGetValue(key, out string text) ? text : null;
    }
}
