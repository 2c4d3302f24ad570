/*
 * Static helpers that convert XSB values to and from text. ToDecimal parses a number with either
 * decimal separator. The human-readable forms write dates as day.month.year and numbers with
 * spaces between groups and a comma decimal. The machine forms write year-month-day dates,
 * invariant decimals, hyphenated Guids and "Да"/"Нет" booleans. The format objects are static and
 * shared by all calls.
 */
using System;
using System.Globalization;

namespace Norrivio.Xsb.Internal
{
    public static class XsbConverter
    {
        /// <summary>
        /// Parsing format with a comma as decimal separator, tried first by ToDecimal.
        /// </summary>
        private static readonly NumberFormatInfo ComaNumberFormatInfo = new NumberFormatInfo()
        {
            NumberDecimalSeparator = ","
        };

        private static readonly NumberFormatInfo DotNumberFormatInfo = new NumberFormatInfo()
        {
            NumberDecimalSeparator = "."
        };

        /// <summary>
        /// Group sizes 3,3,3 followed by 0 stop grouping after three groups, so 1234567890123
        /// formats as "1234 567 890 123,00".
        /// </summary>
        private static readonly NumberFormatInfo HumanNumberFormatInfo = new NumberFormatInfo
        {
            NumberDecimalDigits = 2,
            NumberDecimalSeparator = ",",
            NumberGroupSeparator = " ",
            NumberGroupSizes = new[] { 3, 3, 3, 0 }
        };

        /// <summary>
        /// Same display format with default grouping, so every three digits are separated.
        /// </summary>
        private static readonly NumberFormatInfo HumanNumberFormatInfo2 = new NumberFormatInfo
        {
            NumberDecimalDigits = 2,
            NumberDecimalSeparator = ",",
            NumberGroupSeparator = " "
        };

        public static decimal? ToDecimal(string value)
        {
            // Comma is tried first: "1,5" parses as 1.5, while "1.5" fails here and parses as 1.5
            // with the dot format; null or unparsable text gives null.
            if (decimal.TryParse(value, NumberStyles.Number, ComaNumberFormatInfo, out decimal numComa))
                return numComa;

            if (decimal.TryParse(value, NumberStyles.Number, DotNumberFormatInfo, out decimal numDot))
                return numDot;

            return null;
        }

        /// <summary>
        /// The fallback def is used only when value is null; output is two-digit day, two-digit
        /// month and four-digit year separated by dots.
        /// </summary>
        public static string ToHumanString(this DateTime? value, DateTime? def = default)
        {
            if (value == null && def != null)
                return def.Value.ToString("dd.MM.yyyy");

            if (value == null)
                return null;

            return value.Value.ToString("dd.MM.yyyy");
        }

        /// <summary>
        /// fractionDigits sets the count of zeros after the point; with 2, 1234567.891m becomes "1
        /// 234 567,89", and null gives an empty string.
        /// </summary>
        public static string ToHumanString(this decimal? value, int fractionDigits = 2)
        {
            var format = new string('0', fractionDigits);

            if (!value.HasValue)
                return string.Empty;

            return value.Value.ToString("###,##0." + format, HumanNumberFormatInfo);
        }

        /// <summary>
        /// Same pattern as ToHumanString but with unlimited three-digit grouping, and it is not an
        /// extension method.
        /// </summary>
        public static string ToHumanStringNew(decimal? value, int fractionDigits = 2)
        {
            var format = new string('0', fractionDigits);

            if (!value.HasValue)
                return string.Empty;

            return value.Value.ToString("###,##0." + format, HumanNumberFormatInfo2);
        }

        /// <summary>
        /// Booleans are written as the words "Да" and "Нет".
        /// </summary>
        public static string ToString(bool value)
        {
            if (value == false)
                return "Нет";

            return "Да";
        }

        /// <summary>
        /// Machine form: year-month-day, with the same null and def handling as the human form.
        /// </summary>
        public static string ToString(DateTime? value, DateTime? def = default)
        {
            if (value == null && def != null)
                return def.Value.ToString("yyyy-MM-dd");

            if (value == null)
                return null;

            return value.Value.ToString("yyyy-MM-dd");
        }

        public static string ToString(decimal? value)
        {
            if (value == null)
                return null;

            // The invariant format uses a dot and no grouping, e.g. 1234.5m gives "1234.5".
            return value.Value.ToString(NumberFormatInfo.InvariantInfo);
        }

        public static string ToString(Guid? value)
        {
            if (value == null)
                return null;

            // "D" gives 32 hex digits in hyphen-separated groups.
            return value.Value.ToString("D");
        }
    }
}
