/*
 * Extension helpers that tidy text: they capitalize the first character, collapse runs of spaces,
 * trim outer spaces and commas, and merge comma clusters. Each one returns null for null input.
 */
using System.Text.RegularExpressions;

namespace Norrivio.Xsb
{
	internal static class StringExtensions
	{
		public static string ToUpperFirst(this string value)
		{
			if (value == null) { return null; }

			char[] valueChars = value.ToCharArray();

			if (valueChars.Length > 0)
			{
				valueChars[0] = char.ToUpper(valueChars[0]);
			}

			return new string(valueChars);
		}

    private static readonly Regex RegexSpaces = new Regex(@" {2,}");

    public static string RemoveTrash(this string value)
		{
		  return value == null ? null : RegexSpaces.Replace(value, " ").Trim(' ', ',');
		}

    /// <summary>
    /// Needs at least one space or comma after the comma, so "a , , b" becomes "a, b" while "a ,b"
    /// is left unchanged.
    /// </summary>
    private static readonly Regex RegExComa = new Regex(@" *,[ ,]+");

    public static string NormalizeComa(this string value)
		{
			return value == null ? null : RegExComa.Replace(value, ", ");
		}
	}
}
