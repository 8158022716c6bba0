/*
 * Maps the lowercase language names listed below to SystemLanguage values.
 */
namespace Obvovo.UnivarsalPlatform.Steam.Utilities
{
    public static class SystemLanguageUtilities
    {
        /// <summary>
        /// Matching is exact and case-sensitive: "english" gives English, but "English", null or
        /// any unlisted name falls through to Unknown. A null switch value matches no case and does
        /// not throw.
        /// </summary>
        public static SystemLanguage ToSystemLanguage(string value)
        {
            switch (value)
            {
                case "arabic": return SystemLanguage.Arabic;
                case "bulgarian": return SystemLanguage.Bulgarian;
                // Chinese has two names: schinese for simplified and tchinese for traditional.
                case "schinese": return SystemLanguage.ChineseSimplified;
                case "tchinese": return SystemLanguage.ChineseTraditional;
                case "czech": return SystemLanguage.Czech;
                case "danish": return SystemLanguage.Danish;
                case "dutch": return SystemLanguage.Dutch;
                case "english": return SystemLanguage.English;
                case "finnish": return SystemLanguage.Finnish;
                case "french": return SystemLanguage.French;
                case "german": return SystemLanguage.German;
                case "greek": return SystemLanguage.Greek;
                case "hungarian": return SystemLanguage.Hungarian;
                case "italian": return SystemLanguage.Italian;
                case "japanese": return SystemLanguage.Japanese;
                // The Korean entry is spelled "koreana", so plain "korean" returns Unknown.
                case "koreana": return SystemLanguage.Korean;
                case "norwegian": return SystemLanguage.Norwegian;
                case "polish": return SystemLanguage.Polish;
                case "portuguese": return SystemLanguage.Portuguese;
                // Brazilian Portuguese has its own name, separate from "portuguese" above.
                case "brazilian": return SystemLanguage.BrazilianPortuguese;
                case "romanian": return SystemLanguage.Romanian;
                case "russian": return SystemLanguage.Russian;
                case "spanish": return SystemLanguage.Spanish;
                // "latam" selects Latin American Spanish, distinct from "spanish".
                case "latam": return SystemLanguage.LatinAmericanSpanish;
                case "swedish": return SystemLanguage.Swedish;
                case "thai": return SystemLanguage.Thai;
                case "turkish": return SystemLanguage.Turkish;
                case "ukrainian": return SystemLanguage.Ukrainian;
                case "vietnamese": return SystemLanguage.Vietnamese;
            }
            return SystemLanguage.Unknown;
        }
    }
}
