/*
 * Packs a Version into 16 bits and back, and counts how often name and value words occur. The
 * counts are kept in two static dictionaries. InitStat must run first, then words are added.
 * GetNameStatList or GetValueStatList sorts the entries and gives each one a letter code, and
 * CreateNameDictionary or CreateValueDictionary writes that list out as XML. EndStat drops the
 * data.
 */
using Fenvovia;
using System.Text;

namespace Common
{
	public class CommonUtils
	{
		private static readonly object CopyStreamLocker = new object();
		private static readonly object VersionLocker = new object();

		/// <summary>
		/// Each alphabet has 26 Latin and 32 Cyrillic letters in both cases, so the base is 116,
		/// the same as the length of IndexAlphabet.
		/// </summary>
		private static readonly int AlphabetBase = ("abcdefghijklmnopqrstuvwxyz" + "абвгдежзийклмнопрстуфхцчшщъыьэюя" + "abcdefghijklmnopqrstuvwxyz".ToUpper() + "абвгдежзийклмнопрстуфхцчшщъыьэюя".ToUpper()).Length;
		private const String IndexAlphabet = "abcdefghijklmnopqrstuvwxyzабвгдежзийклмнопрстуфхцчшщъыьэюяABCDEFGHIJKLMNOPQRSTUVWXYZАБВГДЕЖЗИЙКЛМНОПРСТУФХЦЧШЩЪЫЬЭЮЯ";

		/// <summary>
		/// Only Build and Revision are kept, each cut to its low byte, so Major and Minor are lost.
		/// For example, Build 3 and Revision 7 give (3 &lt;&lt; 8) + 7 = 775.
		/// </summary>
		public static ushort ConvertVersionToUShort(Version version)
		{
			lock (VersionLocker)
			{
				byte usVer = (byte)version.Revision;
				byte fsVer = (byte)(version.Build);
				return (ushort)((0 + ((ushort)fsVer << 8)) + (int)usVer);
			}
		}

		/// <summary>
		/// Reverses ConvertVersionToUShort: 775 gives back 0.0.3.7.
		/// </summary>
		public static Version ConvertUShortToVersion(ushort arg)
		{
			lock (VersionLocker)
			{
				byte usVer = (byte)(arg & 0xFF);
				byte fsVer = (byte)(((arg) >> 8) & 0xFF);
				return new Version(0, 0, (int)fsVer, (int)usVer);
			}
		}

		public static Dictionary<string, DictionaryStatItem>? StatNameDictionary { get; set; } = null;

		public static Dictionary<string, DictionaryStatItem>? StatValuesDictionary { get; set; } = null;

		public static void InitStat()
		{
			StatNameDictionary = new Dictionary<string, DictionaryStatItem>();
			StatValuesDictionary = new Dictionary<string, DictionaryStatItem>();
		}

		public static void EndStat()
		{
			StatNameDictionary = null;
			StatValuesDictionary = null;
		}

		/// <summary>
		/// Does nothing while statistics are off (the dictionary is null) or when the word is
		/// shorter than two characters. A repeated word only increases its Counter.
		/// </summary>
		private static void AddStatItem(Dictionary<string, DictionaryStatItem>? dict, String word)
		{
			if ((dict == null) || String.IsNullOrEmpty(word) || word.Length < 2)
				return;
			if (dict.ContainsKey(word))
				dict[word].Counter = dict[word].Counter + 1;
			else
				dict.Add(word, new DictionaryStatItem(word, 1));

		}

		public static void AddNameStatItem(String word)
		{
			AddStatItem(StatNameDictionary, word);
		}

		public static void AddValuesStatItem(String word)
		{
			AddStatItem(StatValuesDictionary, word.Replace("\"", ""));
		}

		private static List<KeyValuePair<string, DictionaryStatItem>>? GetStatList(Dictionary<string, DictionaryStatItem>? stat)
		{
			if (stat == null)
				return null;
			var retVal = stat.ToList();
			// The order comes from DictionaryStatItem.CompareTo. Codes are then numbered in that
			// order and written onto the same items the dictionary holds.
			retVal.Sort((pair1, pair2) => pair1.Value.CompareTo(pair2.Value));
			CreateItemCodes(retVal);
			return retVal;
		}

		public static List<KeyValuePair<string, DictionaryStatItem>>? GetNameStatList()
		{
			return GetStatList(StatNameDictionary);
		}

		public static List<KeyValuePair<string, DictionaryStatItem>>? GetValueStatList()
		{
			return GetStatList(StatValuesDictionary);
		}

		/// <summary>
		/// Writes index in base 116 with IndexAlphabet as the digits, most significant first. 0 or
		/// a negative index gives an empty string, 1 gives "b" and 116 gives "ba".
		/// </summary>
		public static string IndexToStringCode(long index)
		{
			string ret = "";
			long t = index;
			while (t > 0)
			{
				int num = (int)(t % AlphabetBase);
				t /= AlphabetBase;
				ret = IndexAlphabet[num] + ret;
			}
			return ret;
		}

		public static void CreateItemCodes(List<KeyValuePair<string, DictionaryStatItem>> list)
		{
			// Numbering starts at 1, so the first item gets "b" and no code is empty.
			int counter = 1;
			foreach (var item in list)
			{
				item.Value.Code = IndexToStringCode(counter);
				counter++;
			}
		}

		/// <summary>
		/// format receives the key as {0} and the code as {1}, and all entries are placed between
		/// the &lt;root&gt; lines.
		/// </summary>
		public static string CreateDictionary(List<KeyValuePair<string, DictionaryStatItem>> list, String format)
		{
			StringBuilder builder = new StringBuilder("<root>\r\n");
			foreach (var item in list)
			{
				builder.AppendFormat(format, item.Key, item.Value.Code);
			}
			builder.AppendFormat("</root>\r\n");
			return builder.ToString();
		}

		public static string CreateNameDictionary(List<KeyValuePair<string, DictionaryStatItem>> list)
		{
			return CreateDictionary(list, "<Item {0}=\"{1}\" />\r\n");
		}

		public static string CreateValueDictionary(List<KeyValuePair<string, DictionaryStatItem>> list)
		{
			// The roles are swapped here: the word "Name" with code "b" becomes <Item b="Name" />,
			// while the name dictionary writes <Item Name="b" />.
			return CreateDictionary(list, "<Item {1}=\"{0}\" />\r\n");
		}
	}
}
