// Stand-in for I2 Localization (a small working replacement): terms are looked up in the English
// terms file the game ships under Resources/I2Languages.json.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static Dictionary<string, string> terms;

        public static string CurrentLanguageCode { get; set; } = "en";

        internal static Dictionary<string, string> Terms
        {
            get
            {
                if (terms == null)
                {
                    TextAsset file = Resources.Load<TextAsset>("I2Languages");
                    terms = file != null ? JsonConvert.DeserializeObject<Dictionary<string, string>>(file.text) : new Dictionary<string, string>();
                }
                return terms;
            }
        }
    }

    public static class ScriptLocalization
    {
        /// <summary>The term's text, or null when there is no such term.</summary>
        public static string Get(string term)
        {
            string text;
            return term != null && LocalizationManager.Terms.TryGetValue(term, out text) ? text : null;
        }
    }
}
