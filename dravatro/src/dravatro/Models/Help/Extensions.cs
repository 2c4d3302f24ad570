/*
 * String helpers: a trim that passes null through, and a case-insensitive mapping of a one-letter
 * code to Sex, giving Unknown for null or any other text.
 */
using System;

namespace dravatro.Models.Help
{
    public static class Extensions
    {
        public static string TrimIfNotNull(this string source)
        {
            return source?.Trim();
        }

        public static Sex GetSex(this string str)
        {
            switch (str?.ToLower())
            {
                case "м":
                    return Sex.Male;

                case "ж":
                    return Sex.Female;

                default:
                    return Sex.Unknown;

            }
        }

    }
}
