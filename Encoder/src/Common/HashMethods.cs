/*
 * Computes a BKDR-style 32-bit hash over the first len characters, each turned into its code page
 * 1251 byte. For example, "ab" gives 97 * 131313 + 98 = 12737459.
 */
namespace Common
{
	public static class HashMethods
	{
		private static readonly object Locker = new object();

		private static readonly System.Text.Encoding Encoding = System.Text.Encoding.GetEncoding(1251);
		private static byte GetByte(char c)
		{
			return Encoding.GetBytes(new char[] { c })[0];
		}

		public static uint BkdrHash(string str, uint len)
		{
			lock (Locker)
			{
				uint seed = 131313;
				uint hash = 0;
				for (int i = 0; i < len; i++)
				{
					hash = hash * seed + GetByte(str[i]);
				}

				return hash;
			}
		}
	}
}
