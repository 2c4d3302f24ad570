using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Norrivio.Xsb.UtilsImport.Sys
{
	public static class StringExtensions
	{
		/// <summary>
		///     Returns concatenated string for the specified collection and separator.
		/// </summary>
		/// <param name="value"> </param>
		/// <param name="separator"> </param>
		/// <returns> </returns>
		public static string Join(this IEnumerable<string> value, string separator)
		{
			// A null collection throws in ToArray before string.Join is reached.
			return string.Join(separator, value.ToArray());
		}

		/// <summary>
		///     Indicates whether the specified string is null or an System.String.Empty string.
		/// </summary>
		/// <param name="value"> </param>
		/// <returns> </returns>
		public static bool IsNullOrEmpty(this string value)
		{
			return string.IsNullOrEmpty(value);
		}

		/// <summary>
		///     Indicates whether the specified string is null, empty, or consists only of white-space characters.
		/// </summary>
		/// <param name="value"> </param>
		/// <returns> </returns>
		public static bool IsNullOrWhiteSpace(this string value)
		{
			// Same result as string.IsNullOrWhiteSpace, since char.IsWhiteSpace applies the same
			// rule.
			return string.IsNullOrEmpty(value) || value.All(char.IsWhiteSpace);
		}

		/// <summary>
		///     Обертывает строку в формат.
		/// </summary>
		/// <param name="value"> </param>
		/// <param name="format"> </param>
		/// <returns> </returns>
		public static string Wrap(this string value, string format)
		{
			return string.Format(format, value);
		}

		/// <summary>
		/// Преобразует строку к pascal-case: первые буквы каждого нового слова в верхнем регистре, все остальные - в нижнем регистре
		/// </summary>
		/// <param name="value">строка в любом регистре и с любыми символами-разделителями (не буквы и не цифры)</param>
		/// <returns></returns>
		public static string ToUpperCamleCase(this string value)
		{
			char[] chars = value.ToCharArray();
			bool toUpper = true;
			for (int i = 0; i < chars.Length; i++)
			{
				char c = chars[i];
				if (char.IsLetterOrDigit(c))
				{
					if (toUpper)
					{
						chars[i] = char.ToUpper(c);
						toUpper = false;
					}
					else
					{
						chars[i] = char.ToLower(c);
					}
				}
				else
				{
					toUpper = true;
				}
			}

			return new string(chars);
		}

		/// <summary>
		/// Обрезает строку до указанного кол-ва символов.
		/// Если аргументы str или ellipsis равны null, то вылетит исключение.
		/// </summary>
		/// <param name="str">обрезаемая строка</param>
		/// <param name="maxLen">максимальная длина строки</param>
		/// <param name="ellipsis">символы-заменители, добавляемые в конец строки</param>
		/// <returns></returns>
		public static string Truncate(this string str, int maxLen, string ellipsis = "...")
		{
			// The ellipsis is counted inside maxLen: ("abcdefgh", 5) gives "ab...". A maxLen
			// smaller than the ellipsis length makes Substring throw.
			if (str.Length <= maxLen)
			{
				return str;
			}

			return str.Substring(0, maxLen - ellipsis.Length) + ellipsis;
		}

		/// <summary>
		/// Преобразует шестнадцатеричную строку в массив байтов.
		/// </summary>
		/// <param name="hexString">шестнадцатеричная строка</param>
		/// <returns></returns>
		public static byte[] HexStringToByteArray(this string hexString)
		{
			// Has no prefix handling, so "0x" fails on the 'x'. "1aFF" gives {0x1A, 0xFF}.
			if (hexString.Length % 2 != 0)
			{
				throw new ArgumentException("Строка должна иметь чётное количество символов.", nameof(hexString));
			}

			// Each output byte uses two characters: byte i is built from characters 2i and 2i+1.
			int resLen = hexString.Length >> 1;
			byte[] result = new byte[resLen];

			for (int i = 0; i < resLen; i++)
			{
				int byteIndex = i << 1;
				char highPart = hexString[byteIndex];
				char lowPart = hexString[byteIndex + 1];

				int value;

				//Высокие 4 бита
				if (highPart >= '0' && highPart <= '9')
				{
					value = highPart - '0';
				}
				else if (highPart >= 'A' && highPart <= 'F')
				{
					value = highPart - 'A' + 0xA;
				}
				else if (highPart >= 'a' && highPart <= 'f')
				{
					value = highPart - 'a' + 0xA;
				}
				else
				{
					throw new ArgumentException("Строка содержит не шестнадцатеричный символ.", nameof(hexString));
				}

				//Промежуточный результат сдвигается влево на 4 бита, чтобы в младшие биты поставить старшие
				value <<= 4;

				//Низшие 4 бита
				if (lowPart >= '0' && lowPart <= '9')
				{
					value |= lowPart - '0';
				}
				else if (lowPart >= 'A' && lowPart <= 'F')
				{
					value |= lowPart - 'A' + 0xA;
				}
				else if (lowPart >= 'a' && lowPart <= 'f')
				{
					value |= lowPart - 'a' + 0xA;
				}
				else
				{
					throw new ArgumentException("Строка содержит не шестнадцатеричный символ.", nameof(hexString));
				}

				result[i] = (byte)value;
			}

			return result;
		}

		/// <summary>
		/// Представляет строку в base64 представлении.
		/// </summary>
		/// <param name="value">строка</param>
		/// <returns></returns>
		public static string ToBase64(this string value)
		{
			// Uses UTF-8 on both sides, so FromBase64(ToBase64(s)) returns s. A null value throws.
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
		}

		/// <summary>
		/// Возвращает строку, представленную в base64, в исходном виде.
		/// </summary>
		/// <param name="base64">строка, представленная в base64</param>
		/// <returns></returns>
		public static string FromBase64(this string base64)
		{
			var bytes = Convert.FromBase64String(base64);
			return Encoding.UTF8.GetString(bytes);
		}

		/// <summary>
		/// Вычисляет md5-хэш строки.
		/// </summary>
		/// <param name="str">строка</param>
		/// <returns></returns>
		[Obsolete("Этот метод использует кодировку ASCII. Пользуйтесь аналогичным ToMD5Utf8, который использует UTF-8.")]
		public static string ToMD5(this string str)
		{
			using (var md5 = MD5.Create())
			{
				// ASCII encoding turns every non-ASCII character, such as Cyrillic, into '?', so
				// different strings can share a hash.
				byte[] inputBytes = Encoding.ASCII.GetBytes(str);
				byte[] hashBytes = md5.ComputeHash(inputBytes);
				StringBuilder hash = new StringBuilder();
				for (int i = 0; i < hashBytes.Length; i++)
				{
					// Each byte becomes two uppercase hex digits, giving 32 characters for a
					// 16-byte MD5 hash.
					hash.Append(hashBytes[i].ToString("X2"));
				}

				return hash.ToString();
			}
		}

		/// <summary>
		/// Вычисляет md5-хэш строки.
		/// </summary>
		/// <param name="str">строка</param>
		/// <returns></returns>
		public static string ToMD5Utf8(this string str)
		{
			using (var md5 = MD5.Create())
			{
				var inputBytes = Encoding.UTF8.GetBytes(str);
				var hashBytes = md5.ComputeHash(inputBytes);
				StringBuilder hash = new StringBuilder();
				for (int i = 0; i < hashBytes.Length; i++)
				{
					hash.Append(hashBytes[i].ToString("X2"));
				}

				return hash.ToString();
			}
		}

		/// <summary>
		/// Проверяет строку на содержание только числовых символов.
		/// </summary>
		/// <param name="str">проверяемая строка</param>
		/// <param name="ignoreSymbols">игнорируемые символы (разделители и т.п.)</param>
		/// <returns></returns>
		public static bool IsStringOnlyNumber(this string str, params char[] ignoreSymbols)
		{
			// An empty string returns true. char.IsNumber accepts every Unicode numeric character,
			// not just 0 to 9.
			foreach (var symbol in str.ToCharArray())
			{
				if (!char.IsNumber(symbol) && !ignoreSymbols.Contains(symbol))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Возвращает форматированную строку, если данный экземпляр не являетя null или IsNullOrWhiteSpace
		/// </summary>
		/// <param name="str"></param>
		/// <param name="format"></param>
		/// <returns></returns>
		public static string ToNullOrFormatted(this string str, string format)
		{
			// For white-space-only or null input, the format is never applied and null is
			// returned.
			return str.IsNullOrWhiteSpace() ? null : string.Format(format, str);
		}

		/// <summary>
		///  Возвращает строку, если данный экземпляр не является null или IsNullOrWhiteSpace
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string ToNullIfWhiteSpace(this string str)
		{
			return str.IsNullOrWhiteSpace() ? null : str;
		}

		/// <summary>
		/// Вычислает расстояние Левенштейна между строками в UTF-16.
		/// https://ru.wikipedia.org/wiki/Расстояние_Левенштейна
		/// </summary>
		/// <param name="srcString"></param>
		/// <param name="dstString"></param>
		/// <param name="ignoreCase"></param>
		/// <returns>Возвращает неотрицательное целое число - расстояние Левенштейна.</returns>
		public static int LevenshteinDistance(this string srcString, string dstString, bool ignoreCase)
		{
			ArgumentNullException.ThrowIfNull(srcString);
			ArgumentNullException.ThrowIfNull(dstString);

			// ToUpperInvariant does the case folding, so the comparison does not depend on the
			// current culture.
			string src = ignoreCase ? srcString.ToUpperInvariant() : srcString;
			string dst = ignoreCase ? dstString.ToUpperInvariant() : dstString;

			// метод Вагнера-Фишера:
			// построим матрицу вычислений по длинам подстрок

			var matrix = new int[src.Length + 1, dst.Length + 1];
			// Заполним начальные значения по коэфф. вставки/удаления
			for (int i = 0; i <= src.Length; i++)
			{
				matrix[i, 0] = i; //Deletion
			}

			for (int j = 0; j <= dst.Length; j++)
			{
				matrix[0, j] = j; //Insertion
			}

			for (int i = 1; i <= src.Length; i++)
			{
				for (int j = 1; j <= dst.Length; j++)
				{
					// Characters are compared as single UTF-16 units, so a surrogate pair counts
					// as two characters.
					var cost = src[i - 1] == dst[j - 1] ? 0 : 1; //Substitution

					// Example: "kitten" to "sitting" gives 3.
					matrix[i, j] = Math.Min(
						Math.Min(
							matrix[i - 1, j] + 1, //Deletion
							matrix[i, j - 1] + 1 //Insertion
						),
						matrix[i - 1, j - 1] + cost //Substitution
					);
				}
			}

			return matrix[src.Length, dst.Length];
		}

		/// <summary>
		/// Вычислает расстояние Дамерау-Левенштейна между строками в UTF-16.
		/// </summary>
		/// <param name="srcString"></param>
		/// <param name="dstString"></param>
		/// <param name="ignoreCase"></param>
		/// <returns></returns>
		public static int DamerauLevenshteinDistance(this string srcString, string dstString, bool ignoreCase)
		{
			ArgumentNullException.ThrowIfNull(srcString);
			ArgumentNullException.ThrowIfNull(dstString);

			string src = ignoreCase ? srcString.ToUpperInvariant() : srcString;
			string dst = ignoreCase ? dstString.ToUpperInvariant() : dstString;

			if (src.Length == 0)
			{
				return dst.Length;
			}

			if (dst.Length == 0)
			{
				return src.Length;
			}

			// The longer string is made src, so column has one slot per character of the longer
			// string.
			if (dst.Length > src.Length)
			{
				(src, dst) = (dst, src);
			}

			int sourceEnd = src.Length;
			int targetEnd = dst.Length;

			// The common suffix is trimmed first, because it never changes the distance.
			while (targetEnd > 0 && dst[targetEnd - 1] == src[sourceEnd - 1])
			{
				--targetEnd;
				--sourceEnd;
			}

			int sourceStart = 0;
			// A common prefix is trimmed only when the first characters match or the whole target
			// was consumed as suffix; otherwise no prefix can exist.
			if (dst[0] == src[0] || targetEnd == 0)
			{
				while (sourceStart < targetEnd && dst[sourceStart] == src[sourceStart])
				{
					++sourceStart;
				}

				targetEnd -= sourceStart;
				sourceEnd -= sourceStart;
				if (targetEnd == 0)
				{
					return sourceEnd;
				}

				// Only src is cut down to its substring; dst is still indexed from sourceStart +
				// y.
				src = src.Substring(sourceStart, sourceEnd);
			}

			// column holds the current target row over the source characters, and prevColumn holds
			// the row two steps back, which the transposition check needs.
			int[] column = new int[sourceEnd];
			int[] prevColumn = new int[sourceEnd];

			for (int i = 0; i < sourceEnd; i++)
			{
				column[i] = i + 1;
			}

			char currentTargetChar = dst[0];
			int x = 0;
			for (int y = 0; y < targetEnd; y++)
			{
				char previousTargetChar = currentTargetChar;
				currentTargetChar = dst[sourceStart + y];
				char currentSourceChar = src[0];
				int diagonal = y;
				x = y + 1;
				int diagonalAdditional = 0;

				for (int i = 0; i < sourceEnd; i++)
				{
					int dup = x;
					int hold = diagonalAdditional;
					diagonalAdditional = prevColumn[i];
					prevColumn[i] = x = diagonal;
					diagonal = column[i];
					char prevSourceChar = currentSourceChar;
					currentSourceChar = src[i];
					if (currentTargetChar != currentSourceChar)
					{
						if (diagonal < x)
						{
							x = diagonal;
						}

						if (dup < x)
						{
							x = dup;
						}

						++x;
						// A transposition is allowed only when the current pair of characters is
						// swapped across target and source. hold + 1 is the cost from two rows and
						// two columns back.
						if (y != 0 && i != 0 && currentTargetChar == prevSourceChar && previousTargetChar == currentSourceChar)
						{
							++hold;
							if (hold < x)
							{
								x = hold;
							}
						}
					}

					column[i] = x;
				}
			}

			// x holds the last cell of the final row, which is the distance for the trimmed middle
			// parts.
			return x;
		}

		/// <summary>
		/// Преобразует строковое значение в перечисление указанного типа с учетом регистра или без него.
		/// </summary>
		/// <typeparam name="TEnum"></typeparam>
		/// <param name="value"></param>
		/// <param name="ignoreCase"></param>
		/// <returns></returns>
		public static TEnum ToEnum<TEnum>(this string value, bool ignoreCase = false) where TEnum: struct, Enum
		{
			ArgumentNullException.ThrowIfNull(value);

			if (Enum.TryParse(value, ignoreCase, out TEnum enumResult))
			{
				return enumResult;
			}

			var enumName = typeof(TEnum).FullName;
			// Lists every name in the enum so the error message shows what input is accepted.
			var enumValues = Join(Enum.GetNames(typeof(TEnum)), ", ");
			throw new InvalidCastException($"Не удалось преобразовать строковое значение [{value}] в перечисление типа [{enumName}].{Environment.NewLine}Допустимые значения: [{enumValues}]");
		}

		/// <summary>
		/// Преобразует строковое значение в перечисление указанного типа с учетом регистра или без него.
		/// Если строковформат не смог распарситься в указанный перечислимый тип, то возвращает указанное значение по умолчанию (параметр defValue).
		/// </summary>
		/// <typeparam name="TEnum"></typeparam>
		/// <param name="value"></param>
		/// <param name="defValue"></param>
		/// <param name="ignoreCase"></param>
		/// <returns></returns>
		public static TEnum ToEnumOrDefault<TEnum>(this string value, TEnum defValue = default, bool ignoreCase = false) where TEnum: struct, Enum
		{
			ArgumentNullException.ThrowIfNull(value);

			// Enum.TryParse also accepts numeric text that matches no defined member, such as
			// "42", and returns it as is.
			if (Enum.TryParse(value, ignoreCase, out TEnum enumResult))
			{
				return enumResult;
			}

			return defValue;
		}

		/// <summary>
		/// Преобразует строковое значение в Nullable перечисление указанного типа с учетом регистра или без него.
		/// Если строковформат не смог распарситься в указанный перечислимый тип, то возвращает указанное значение по умолчанию (параметр defValue).
		/// </summary>
		/// <typeparam name="TEnum"></typeparam>
		/// <param name="value"></param>
		/// <param name="defValue"></param>
		/// <param name="ignoreCase"></param>
		/// <returns></returns>
		public static TEnum? ToEnumNullable<TEnum>(this string value, TEnum? defValue = default, bool ignoreCase = false) where TEnum: struct, Enum
		{
			ArgumentNullException.ThrowIfNull(value);

			if (Enum.TryParse(value, ignoreCase, out TEnum enumResult))
			{
				return enumResult;
			}

			return defValue;
		}
	}
}
