namespace Pelmeto.Mitemex.BL.Enum
{
    /// <summary>
    /// n.b.:
    /// The current Enum setup expects the Dutch/German version to be Language Value 1.
    /// Changing this requires an update to the settings screen, as in the Settings screen Dutch is spoken for Belgium and German for (Some parts of) Luxembourg,
    /// and in the App Startup Source which also needs to be updated.
    /// </summary>
    public static class LanguageEnumExtension
    {
        /// <summary>
        /// n.b.:
        /// The current Enum setup expects the Dutch/German version to be Language Value 1.
        /// Changing this requires an update to the settings screen, as in the Settings screen Dutch is spoken for Belgium and German for (Some parts of) Luxembourg,
        /// and in the App Startup Source which also needs to be updated.
        /// </summary>
        public static bool CheckIndexFromSettings(this LanguageEnum lang, CountryEnum country, int oldIndex, out int index)
        {
            // index keeps oldIndex unless the country is Luxembourg. The return value tells
            // whether the language choice differs from the stored one.
            index = oldIndex;

            if (country == CountryEnum.BELGIUM)
            {
                // In Belgium the language value is compared directly with the stored index.
                if ((int)lang != oldIndex)
                {
                    return true;
                }
            }
            else if (country == CountryEnum.LUXEMBOURG)
            {
                // In Luxembourg, index 1 becomes 2 and every other index becomes 6.
                if (oldIndex == 1)
                {
                    index = 2;
                }
                else
                {
                    index = 6;
                }

                // French with index 1, or English with index 2, counts as unchanged.
                if (((lang == LanguageEnum.FRENCH) && (oldIndex == 1)) ||
                    ((lang == LanguageEnum.ENGLISH) && (oldIndex == 2)))
                {
                    return false;
                }

                return true;
            }

            return false;
        }
    }
}
