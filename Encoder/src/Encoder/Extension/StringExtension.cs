/*
 * String helpers for encoding: a byte-mirroring substitution and a XOR over the bytes of
 * EncodeHelper's encoding, token and chunk splitting, an XML parse check and space cleanup. The
 * substitution table is built once in the static constructor and then shared by Encode and Decode.
 */
using Common;
using System.Text;
using System.Xml.Linq;

namespace Encoder.Extension
{
	public static class StringExtension
	{
		private static Dictionary<Byte, Byte> _encodeTable;
		static StringExtension()
		{
			_encodeTable = new Dictionary<Byte, byte>();
			addTiDictionary(48, 58);
			addTiDictionary(65, 90);
			addTiDictionary(97, 122);
			addTiDictionary(192, 255);
		}

		/// <summary>
		/// Covers start through stop - 1 and maps each byte to its mirror within that range. For
		/// 48..58, 48 maps to 57 and 57 to 48. The mapping is its own inverse, and the four ranges
		/// don't overlap, so no key is added twice.
		/// </summary>
		private static void addTiDictionary(byte start, byte stop)
		{
			byte index = 0;
			byte[] keysArr = new byte[stop - start];
			for (byte i = start; i < stop; i++)
				keysArr[index++] = i;
			for (byte j = 0; j < keysArr.Length; j++)
				_encodeTable.Add(keysArr[j], keysArr[keysArr.Length - j - 1]);
		}

		public static string ToXorString(this string data, byte xorByte)
		{
			byte[] bytes = EncodeHelper.GetEncoding().GetBytes(data);

			// Applying the same XOR byte twice restores the original byte array.
			for (int i = 0; i <= bytes.GetUpperBound(0); i++)
			{
				bytes[i] = (byte)(bytes[i] ^ xorByte);
			}

			return EncodeHelper.GetEncoding().GetString(bytes);
		}

		public static string Encode(this string data)
		{
			byte[] dirtyData = EncodeHelper.GetEncoding().GetBytes(data);
			byte[] retVal = new byte[dirtyData.Length];
			for (int i = 0; i < dirtyData.Length; i++)
			{
				if (_encodeTable.ContainsKey(dirtyData[i]))
				{
					retVal[i] = _encodeTable[dirtyData[i]];
				}
				else
				{
					retVal[i] = dirtyData[i];
				}
			}
			return EncodeHelper.GetEncoding().GetString(retVal);
		}

		/// <summary>
		/// Looks each byte up by value. Because every range mirrors onto itself, this gives the
		/// same bytes Encode would.
		/// </summary>
		public static string Decode(this string data)
		{
			byte[] byteArr = EncodeHelper.GetEncoding().GetBytes(data);
			byte[] retVal = new byte[byteArr.Length];
			for (int i = 0; i < byteArr.Length; i++)
			{
				if (_encodeTable.ContainsValue(byteArr[i]))
				{
					retVal[i] = _encodeTable.First(a => a.Value == byteArr[i]).Key;
				}
				else
				{
					retVal[i] = byteArr[i];
				}
			}
			return EncodeHelper.GetEncoding().GetString(retVal);
		}

		public static string Replicate(this string data, int count)
		{
			string retVal = "";
			for (int i = 0; i < count; i++)
				retVal += data;
			return retVal;
		}

		/// <summary>
		/// Keeps each splitter as its own element and drops empty pieces between splitters, but
		/// always adds the tail. For example, "a,b," split on ',' gives "a", ",", "b", ",", "".
		/// </summary>
		public static string[] SplitEx(this string data, char[] splitters)
		{
			List<string> splittedList = new List<string>();
			int len = data.Length;
			string ss = "";
			int startIndex = 0;
			for (int i = 0; i < len; i++)
			{
				char ch = data[i];
				if (splitters.Contains(ch))
				{
					ss = data.Substring(startIndex, i - startIndex);
					if (ss.Length > 0)
					{
						splittedList.Add(ss);
					}
					splittedList.Add(ch.ToString());
					startIndex = i + 1;
				}
			}
			ss = data.Substring(startIndex, len - startIndex);
			splittedList.Add(ss);
			return splittedList.ToArray();
		}

		/// <summary>
		/// Cuts the string into pieces of bytesLen characters, with a shorter last piece: "abcdefg"
		/// by 3 gives "abc", "def", "g". bytesLen must be positive for the loop to move forward.
		/// </summary>
		public static string[] SplitOnParts(this string data, int bytesLen)
		{
			List<string> ret = new List<string>();
			int strLen = data.Length;
			int currentPosition = 0;
			while (currentPosition < strLen)
			{
				int getLen = bytesLen;
				if (currentPosition + getLen > strLen)
					getLen = strLen - currentPosition;
				string currentStr = data.Substring(currentPosition, getLen);
				currentPosition += getLen;
				ret.Add(currentStr);
			}
			return ret.ToArray();
		}

		/// <summary>
		/// The prefix is fetched once per piece and counted inside bytesLen, so "abcdef" by 4 with
		/// prefix "#" gives "#abc", "#def". The prefix must be shorter than bytesLen.
		/// </summary>
		public static string[] SplitOnParts(this string data, int bytesLen, Func<string> createPrefix)
		{
			List<string> ret = new List<string>();
			int strLen = data.Length;
			int currentPosition = 0;
			while (currentPosition < strLen)
			{
				string prefix = "";
				if (createPrefix != null)
				{
					prefix = createPrefix();
				}

				int prefixLen = prefix.Length;

				int getLen = bytesLen - prefixLen;
				if (currentPosition + getLen > strLen)
				{
					getLen = strLen - currentPosition;
				}
				string currentStr = prefix + data.Substring(currentPosition, getLen);
				currentPosition += getLen;
				ret.Add(currentStr);
			}
			return ret.ToArray();
		}

		/// <summary>
		/// Any parse failure, null input included, returns false.
		/// </summary>
		public static bool IsXElement(this string data)
		{
			try
			{
				XElement xe = XElement.Parse(data);
				return true;
			}
			catch { }
			return false;
		}

		/// <summary>
		/// Compares the lower-cased forms, then replaces the first pattern.Length characters:
		/// "ABCdef" with pattern "abc" and replacement "X" gives "Xdef".
		/// </summary>
		public static string ReplaceIfStartsCI(this string _this, string _pattern, string _replacement)
		{
			if (_this.ToLower().StartsWith(_pattern.ToLower()))
				return _replacement + _this.Substring(_pattern.Length);
			return _this;
		}

		/// <summary>
		/// Only runs of the space character are collapsed; Trim then removes any whitespace at both
		/// ends.
		/// </summary>
		public static string DeleteDoubleSpaceAndTrim(this string _this)
		{
			while (_this.Contains("  "))
				_this = _this.Replace("  ", " ");
			return _this.Trim();
		}
	}
}
