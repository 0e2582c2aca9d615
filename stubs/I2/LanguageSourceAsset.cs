// Stand-in for I2 Localization's language source: working replacement. The game's languages and
// terms, read from the Resources asset "I2Languages": one translation per language for each term,
// in the order of the languages list.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public class LanguageSourceAsset : ScriptableObject
    {
        [Serializable]
        public class LanguageData
        {
            public string name;
            public string code;
        }

        [Serializable]
        public class TermData
        {
            public string term;
            public string[] languages;
        }

        public List<LanguageData> languages;
        public List<TermData> terms;
    }
}
