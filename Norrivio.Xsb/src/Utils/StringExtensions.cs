/*
 * Two string helpers: one splits camel case into lowercase words, the other capitalises the first
 * character.
 */
namespace Norrivio.Xsb.Utils;

/// <summary>
/// Extensions for string class.
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// The first character is kept as is, and every later capital becomes a space plus its
    /// lowercase form: "loadReviews" gives "load reviews". Null or empty input is returned
    /// unchanged.
    /// </summary>
    public static string FromCamleCaseToNormal(this string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }

        var buffer = new List<char> { str[0] };

        foreach (var letter in str.Skip(1))
        {
            if (char.IsUpper(letter))
            {
                buffer.Add(' ');
                buffer.Add(char.ToLower(letter));
            }
            else
            {
                buffer.Add(letter);
            }
        }
        return new string(buffer.ToArray());
    }

    /// <summary>
    /// Uppercases only the first character: "abc" gives "Abc". A one-character string formats with
    /// null, which prints as nothing. Null or empty input gives string.Empty.
    /// </summary>
    public static string ToMagor(this string source)
    {
        if (!string.IsNullOrEmpty(source))
        {
            return string.Format("{0}{1}",
                char.ToUpper(source[0]),
                source.Length > 1
                    ? source.Substring(1)
                    : null);
        }

        return string.Empty;
    }
}
