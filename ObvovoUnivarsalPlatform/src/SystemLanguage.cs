/*
 * An enum of languages for the platform layer; none of its members has an explicit value, so each
 * one's number is its position in the list.
 */
namespace Obvovo.UnivarsalPlatform
{
    /// <summary>
    /// The languages a platform can report, with Unknown for any other.
    /// </summary>
    public enum SystemLanguage
    {
        /// <summary>
        /// Unknown is member zero, so it is also the default value that a new field or
        /// default(SystemLanguage) holds.
        /// </summary>
        Unknown,
        Arabic,
        Bulgarian,
        ChineseSimplified,
        ChineseTraditional,
        Czech,
        Danish,
        Dutch,
        English,
        Finnish,
        French,
        German,
        Greek,
        Hungarian,
        Italian,
        Japanese,
        Korean,
        Norwegian,
        Polish,
        Portuguese,
        BrazilianPortuguese,
        Romanian,
        Russian,
        Spanish,
        LatinAmericanSpanish,
        Swedish,
        Thai,
        Turkish,
        Ukrainian,
        Vietnamese,
    }
}
