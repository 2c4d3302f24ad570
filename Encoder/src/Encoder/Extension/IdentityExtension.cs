/*
 * Generates successive short identifiers by counting in an alphabet of symbols given as bytes and
 * read through EncodeHelper's encoding, like incrementing a number whose digits are those symbols.
 * The default alphabet is built once in the static constructor; callers may pass their own
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Encoder.Extension
{
    public static class IdentityExtension
    {
        private static byte[] __defaultNameStartSymbols;

        static IdentityExtension()
        {
            fillEnumerateBytes();
        }

        public static string GetNewIdentity(this string identity)
        {
            return getNewIdentity(identity, __defaultNameStartSymbols);
        }

        public static string GetNewIdentity(this string identity, byte[] nameStartSymbols)
        {
            return getNewIdentity(identity, nameStartSymbols);
        }

        /// <summary>
        /// Fills all 127 slots in this order: ASCII a–z (26), bytes 224–255 (32), ASCII A–Z (26),
        /// bytes 192–223 (32), underscore (1) and digits 0–9 (10). This order is the counting
        /// order, so '9' is the last symbol.
        /// </summary>
        private static void fillEnumerateBytes()
        {
            byte index = 0;
            __defaultNameStartSymbols = new byte[127];

            for (int i = 97; i <= 122; i++) __defaultNameStartSymbols[index++] = (byte)i;
            for (int i = 224; i <= 255; i++) __defaultNameStartSymbols[index++] = (byte)i;
            for (int i = 65; i <= 90; i++) __defaultNameStartSymbols[index++] = (byte)i;
            for (int i = 192; i <= 223; i++) __defaultNameStartSymbols[index++] = (byte)i;
            __defaultNameStartSymbols[index++] = 95;

            for (int i = 48; i <= 57; i++) __defaultNameStartSymbols[index++] = (byte)i;
        }

        private static int getLastValueIndex(byte[] data, byte value)
        {
            for (int i = data.Length - 1; i >= 0; i--)
            {
                if (data[i] == value) return i;
            }
            return -1;
        }

        /// <summary>
        /// Null or empty input gives the first symbol. Otherwise the rightmost char that is not the
        /// last symbol moves to the next symbol; chars left of it are kept, and chars right of it
        /// reset to the first symbol. If every char is the last symbol, Replicate builds a result
        /// one char longer from the first symbol. A first char that would become a digit also
        /// forces that longer form. With the default alphabet, "a" gives "b", "a9" gives "ba", and
        /// both "9" and "_" give "aa".
        /// </summary>
        private static string getNewIdentity(string identity, byte[] nameStartSymbols)
        {
            
            Encoding enc = EncodeHelper.GetEncoding();
            string nameStartSymbolsString = enc.GetString(nameStartSymbols);
            List<char> chars = nameStartSymbolsString.ToCharArray().ToList();
            string newNameIdentity = "";
            if (string.IsNullOrEmpty(identity))
            {
                newNameIdentity = nameStartSymbolsString.Substring(0, 1);
            }
            else
            {
                int identityLength = identity.Length - 1;
                var bytes = new byte[identityLength + 1];
                for (int i = identityLength; i >= 0; i--)
                {
                    char identityChar = identity[i];
                    // Marks the positions that hold the last symbol; a char outside the alphabet
                    // gets IndexOf -1 and is not marked.
                    if (chars.IndexOf(identityChar) == chars.Count - 1)
                    {
                        bytes[i] = 1;
                    }
                    else
                    {
                        bytes[i] = 0;
                    }
                }
                var resultList = bytes.Where(a => a == 1).ToList();
                Action allCharsInSumStart = () =>
                {
                    char changeSymbol = nameStartSymbolsString[0];
                    newNameIdentity = changeSymbol.ToString().Replicate(identity.Length + 1);
                };
                if (resultList.Count == identity.Length)
                {
                    allCharsInSumStart();
                }
                else
                {
                    

                    char anySymbol = nameStartSymbolsString[0];

                    int changeIndex = getLastValueIndex(bytes, 0);

                    char currentIdentityChar = identity[changeIndex];
                    // A char outside the alphabet has index -1, so it is replaced by the first
                    // symbol.
                    int currentIdentityCharInAStart = chars.IndexOf(currentIdentityChar);
                    char newIdentityChar = chars[currentIdentityCharInAStart+1];

                    for (int i = 0; i < changeIndex; i++)
                    {
                        newNameIdentity = newNameIdentity + identity[i];
                    }
                    if (newNameIdentity == "" && char.IsDigit(newIdentityChar))
                    {
                        allCharsInSumStart();
                    }
                    else
                    {
                        newNameIdentity = newNameIdentity + newIdentityChar;
                        for (int i = changeIndex + 1; i < identity.Length; i++)
                        {
                            newNameIdentity = newNameIdentity + anySymbol;
                        }
                    }
                }
            }

            return newNameIdentity;
        }
    }
}
