/*
 * Compacts an XML document into a string of single-byte marker characters and expands it back.
 * Encoding walks the parsed element tree recursively. Each element name, attribute name and value
 * is either replaced by its short code from dictionaries loaded from resource XML or written as
 * is, preceded by a marker char and usually followed by a terminator char. Decoding splits the
 * string at terminators, classifies each piece by its first char into a Lexem, and feeds the
 * lexems in order to a DecodeStateMachine built over the same dictionaries. The marker chars and
 * the code page 1251 encoding are static and set once in the static constructor; the dictionaries
 * belong to each instance.
 */
using Encoder.Extension;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Fenvovia.Properties;
using System;
using Contracts;

namespace Encoder
{
    /// <summary>
    /// One classified piece of the encoded string as handed to the decode state machine: the
    /// marker's element type plus the text after the marker.
    /// </summary>
    public class Lexem
    {
        public ElementTypeEnum ElementType { get; set; }
        public string Value { get; set; }

        public Lexem(ElementTypeEnum elementType, string value)
        {
            ElementType = elementType;
            Value = value;
        }
    }

    /// <summary>
    /// Result of reading one piece in getElement; StartIndex holds where the next piece begins,
    /// just past this piece's terminator, not where this piece started.
    /// </summary>
    public class TextElement
    {
        public int StartIndex { get; set; }
        public ElementTypeEnum ElementType { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// ZipString is the encode entry point, and UnzipString and UnzipStream are the decode entry
    /// points. Encode and Decode run the same paths on plain strings.
    /// </summary>
    public class EncodeHelper : IZipApi
    {
        /// <summary>
        /// Signature of the statistics hooks: each receives one name or value that the encoder
        /// looks up in a dictionary.
        /// </summary>
        public delegate void StatDelegate(string text);

        public const string QRLIB_VERSION_TAG_NAME = "QrLibVersion";
        public const string XsiNamespaceName = "http://www.w3.org/2001/XMLSchema-instance";
        public const string XsiNamespacePrefix = "xsi";
        /// <summary>
        /// Guards the static constructor body while the shared marker chars and the type map are
        /// filled.
        /// </summary>
        private static object __encodeHelperLocker = new object();
        private static object __encodeLocker = new object();
        private static object __decodeLocker = new object();
        private static object __addToNamesDictionaryLocker = new object();
        private static object __addToValuesDictionaryLocker = new object();

        private ZipType EncoderType { get; set; }
        /// <summary>
        /// Maps a full tag or attribute name to its short code; the encoder looks names up here,
        /// and the decoder receives it as well.
        /// </summary>
        private Dictionary<string, string> _attNamesDictionary;
        /// <summary>
        /// Value dictionary maps short code to value and is what decode hands to the state machine;
        /// the reverse map, value to code, is what every encoder lookup uses.
        /// </summary>
        private Dictionary<string, string> _attValuesDictionary;
        private Dictionary<string, string> _attValuesDictionaryReverse;

        /// <summary>
        /// Marker characters, each made from one byte through code page 1251; all of them except
        /// __zeroTerminate are registered in __elementTypeDictionary.
        /// </summary>
        private static char __startXElementNameDict;
        private static char __startXElementNameRaw;
        private static char __stopTagDict;
        private static char __stopTagRaw;
        private static char __stopTagInline;
        private static char __attValueFromDictionary;
        private static char __attDict;
        private static char __attRaw;
        private static char __startTagValue;
        private static char __startTagDictionaryValue;
        private static char __startEncodedValue;
        private static char __startRawValue;
        private static char __startDictValue;
        private static char __zeroTerminate;
        /// <summary>
        /// Maps each marker char back to its element type; getElement and IsContainsWrongSymbols
        /// read it, and decode passes it to DecodeStateMachine.
        /// </summary>
        private static Dictionary<char, ElementTypeEnum> __elementTypeDictionary = new Dictionary<char, ElementTypeEnum>();

        public static Encoding Encoding { get { return _encoding; } }
        private static readonly Encoding _encoding;

        public StatDelegate DictNameStat { get; set; }
        public StatDelegate DictValueStat { get; set; }

        static EncodeHelper()
        {
            lock (__encodeHelperLocker)
            {
                // Registering the code-pages provider makes code page 1251 available to
                // Encoding.GetEncoding on .NET Core and later, so it must come before the
                // GetEncoding call.
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                _encoding = Encoding.GetEncoding(1251);
                // The bytes used below are all different, so each Add gets a unique key; a
                // repeated byte would make Dictionary.Add throw during type initialization.
                __zeroTerminate = GetChar(1);
                __attValueFromDictionary = GetChar(2);

                __startXElementNameDict = GetChar(3);
                __stopTagDict = GetChar(4);
                __stopTagInline = GetChar(5);
                __attDict = GetChar(6);
                __startTagValue = GetChar(7);
                __startTagDictionaryValue = GetChar(8);
                __startEncodedValue = GetChar(9);
                __startRawValue = GetChar(11);
                __startDictValue = GetChar(12);

                __startXElementNameRaw = GetChar(16);
                __attRaw = GetChar(14);
                __stopTagRaw = GetChar(15);

                __elementTypeDictionary.Add(__startXElementNameDict, ElementTypeEnum.StartTagSymbolDict);
                __elementTypeDictionary.Add(__startXElementNameRaw, ElementTypeEnum.StartTagSymbolRaw);
                __elementTypeDictionary.Add(__stopTagDict, ElementTypeEnum.StopTagSymbolDict);
                __elementTypeDictionary.Add(__stopTagRaw, ElementTypeEnum.StopTagSymbolRaw);
                __elementTypeDictionary.Add(__stopTagInline, ElementTypeEnum.StopTagInLineSymbol);
                __elementTypeDictionary.Add(__attValueFromDictionary, ElementTypeEnum.AttValueFromDictionarySymbol);
                __elementTypeDictionary.Add(__attDict, ElementTypeEnum.AttributeDictSymbol);
                __elementTypeDictionary.Add(__attRaw, ElementTypeEnum.AttributeRawSymbol);
                __elementTypeDictionary.Add(__startTagValue, ElementTypeEnum.TagValueSymbol);
                __elementTypeDictionary.Add(__startTagDictionaryValue, ElementTypeEnum.TagValueFromDictionarySymbol);
                __elementTypeDictionary.Add(__startEncodedValue, ElementTypeEnum.StartEncodedValueSymbol);
                __elementTypeDictionary.Add(__startRawValue, ElementTypeEnum.RawValueSymbol);
                __elementTypeDictionary.Add(__startDictValue, ElementTypeEnum.DictValueSymbol);
            }
        }

        private static object __getCharLocker = new object();
        /// <summary>
        /// Code page 1251 is single-byte, so the one-byte array decodes to exactly one char.
        /// </summary>
        public static char GetChar(byte b)
        {
            lock (__getCharLocker) { return _encoding.GetChars(new byte[] { b }).First(); }
        }

        private static object _getByteLocker = new object();
        /// <summary>
        /// Inverse of GetChar; it takes the first byte the code page produces for the char.
        /// </summary>
        public static byte GetByte(char c)
        {
            lock (_getByteLocker) { return _encoding.GetBytes(new char[] { c }).First(); }
        }

        /// <summary>
        /// Writes the value big-endian, one char per byte, left-padded with '\0' up to charsLen.
        /// Example: 0x0102 with charsLen 8 gives six '\0' chars, then the chars for bytes 1 and 2.
        /// Zero gives charsLen '\0' chars. A value needing more bytes than charsLen is not cut, so
        /// the array comes out longer.
        /// </summary>
        public static char[] GetCharArrayFromULongValue(ulong l, int charsLen = 8)
        {
            // C# lock is reentrant on the same thread, so the nested lock inside GetChar does not
            // block.
            lock (__getCharLocker)
            {
                List<char> charList = new List<char>();
                byte bytePart = 0;
                while (l > 0)
                {
                    bytePart = (byte)(l & 0xff);
                    charList.Add(GetChar(bytePart));
                    l = l >> 8;
                }
                for (int i = charList.Count; i < charsLen; i++)
                {
                    charList.Add('\0');
                }
                // Bytes were collected low byte first; reversing puts the padding in front and the
                // high byte first.
                charList.Reverse();

                return charList.ToArray();
            }
        }

        /// <summary>
        /// Reads the chars as big-endian bytes, the inverse of GetCharArrayFromULongValue: for the
        /// chars of bytes 1 and 2, l becomes 1 and then 0x102. Leading '\0' chars add zero, and
        /// with more than eight chars the earliest bytes shift out of the ulong.
        /// </summary>
        public static ulong GetULongValueFromCharArray(char[] chars)
        {
            lock (_getByteLocker)
            {
                ulong l = 0;

                for (int i = 0; i < chars.Length; i++)
                {
                    byte b = GetByte(chars[i]);
                    l = l << 8;
                    l += b;
                }
                return l;
            }
        }

        /// <summary>
        /// Same scheme as GetCharArrayFromULongValue for a uint, padded to two chars by default;
        /// values above 0xFFFF give three or four chars.
        /// </summary>
        public static char[] GetCharArrayFromUintValue(uint l, int charsLen = 2)
        {
            lock (__getCharLocker)
            {
                List<char> charList = new List<char>();
                byte bytePart = 0;
                while (l > 0)
                {
                    bytePart = (byte)(l & 0xff);
                    charList.Add(GetChar(bytePart));
                    l = l >> 8;
                }
                for (int i = charList.Count; i < charsLen; i++)
                {
                    charList.Add('\0');
                }
                charList.Reverse();

                return charList.ToArray();
            }
        }

        /// <summary>
        /// Inverse of GetCharArrayFromUintValue; with more than four chars, the earliest bytes
        /// shift out of the uint.
        /// </summary>
        public static uint GetUintValueFromCharArray(char[] chars)
        {
            lock (_getByteLocker)
            {
                uint l = 0;

                for (int i = 0; i < chars.Length; i++)
                {
                    byte b = GetByte(chars[i]);
                    l = l << 8;
                    l += b;
                }
                return l;
            }
        }

        public static Encoding GetEncoding()
        {
            return _encoding;
        }

        /// <summary>
        /// Fills the name dictionary and the value dictionary from XML resource strings. A
        /// duplicate key, or a duplicate value in the value dictionary, makes Dictionary.Add throw
        /// here.
        /// </summary>
        public EncodeHelper(ZipType zipType) 
        {
            EncoderType = zipType;
            
            _attNamesDictionary = new Dictionary<string, string>();
            _attValuesDictionary = new Dictionary<string, string>();
            _attValuesDictionaryReverse = new Dictionary<string, string>();

            loadDictionaryFromString(Resources.dictionaryName, addToNameDict);
            loadDictionaryFromString(Resources.dictionaryValue, addToValueDict);

        }

        private void addToNameDict(string key, string value)
        {
            _attNamesDictionary.Add(key, value);
        }

        /// <summary>
        /// Both directions are filled at once, so values must be unique as well as keys.
        /// </summary>
        private void addToValueDict(string key, string value)
        {
            _attValuesDictionary.Add(key, value);
            _attValuesDictionaryReverse.Add(value, key);
        }

        /// <summary>
        /// The statistics hooks are optional; with no subscriber they do nothing.
        /// </summary>
        private void AddToNameStat(string text) => DictNameStat?.Invoke(text);
        private void AddToValueStat(string text) => DictValueStat?.Invoke(text);

        /// <summary>
        /// Same load as loadDictionaryFromString, but the XML is read from a file decoded with code
        /// page 1251.
        /// </summary>
        private void loadDictionaryFromFile(string fileName, Action<string, string> addToDictionary)
        {
            

            using (FileStream fs = File.OpenRead(fileName))
            {
                using (StreamReader sr = new StreamReader(fs, GetEncoding()))
                {
                    var txt = sr.ReadToEnd();
                    var document = XDocument.Parse(txt);
                    foreach (var element in document.Descendants())
                    {
                        if (element.HasAttributes)
                        {
                            foreach (var att in element.Attributes())
                            {
                                addToDictionary.Invoke(att.Name.ToString(), att.Value);
                            }
                        }
                    }
                }

                
            }
        }

        /// <summary>
        /// Every attribute of every element, root included, becomes one entry: the attribute name
        /// is the key and its value is the value. Element names and text are not read.
        /// </summary>
        private void loadDictionaryFromString(string data, Action<string, string> addToDictionary)
        {
            var document = XDocument.Parse(data);
            foreach (var element in document.Descendants())
            {
                if (element.HasAttributes)
                {
                    foreach (var att in element.Attributes())
                    {
                        addToDictionary.Invoke(att.Name.ToString(), att.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Parses the XML and encodes its root element; malformed XML throws from XElement.Parse.
        /// </summary>
        public string Encode(string data)
        {
            var element = XElement.Parse(data);
            return encodeXElement(element);
        }

        public string Decode(string data)
        {
            return decode(data);
        }

        public string ZipString(string data)
        {
            return Encode(data);
        }

        /// <summary>
        /// Returns one readable message for each element name, attribute name and value that has no
        /// dictionary code.
        /// </summary>
        public IEnumerable<string> GetNotInDictionaryWords(string data)
        {
            return getNotInDictionaryWords(XElement.Parse(data));
        }

        /// <summary>
        /// Recurses depth-first: it checks the name and attributes first, then the children. Text
        /// is checked only for elements without child elements. Names here come from
        /// Name.ToString(), which includes a namespace in braces when there is one.
        /// </summary>
        private IEnumerable<string> getNotInDictionaryWords(XElement element)
        {
            List<string> result = new List<string>();
            string name = element.Name.ToString();
            if (!_attNamesDictionary.ContainsKey(name)) result.Add(string.Format("\"{0}\" отсутствует в словаре тегов и атрибутов", name));

            if (element.HasAttributes)
            {
                var attributesResult = getAttributesNotInDictionary(element.Attributes());
                if (attributesResult != null && attributesResult.ToList().Count > 0)
                {
                    result.AddRange(attributesResult);
                }
            }

            if (element.HasElements)
            {
                foreach (var ele in element.Elements())
                {
                    var eleResult = getNotInDictionaryWords(ele);
                    if (eleResult != null && eleResult.ToList().Count > 0)
                    {
                        result.AddRange(eleResult);
                    }
                }
            }
            else if (!string.IsNullOrEmpty(element.Value))
            {
                if (!_attValuesDictionaryReverse.ContainsKey(element.Value)) result.Add(string.Format("\"{0}\" отсутствует в словаре значений", element.Value));
            }
            return result;
        }

        /// <summary>
        /// Reads the whole buffer as code page 1251 text and decodes it; ToArray copies all
        /// contents regardless of the stream position.
        /// </summary>
        public string UnzipStream(MemoryStream memStream)
        {

            var data = GetEncoding().GetString(memStream.ToArray());
            string originalText = Decode(data);
            return originalText;
        }

        /// <summary>
        /// Turns the string into bytes of the same encoding so that both decode entry points share
        /// UnzipStream.
        /// </summary>
        public string UnzipString(string data)
        {
            using (var memStream = new MemoryStream(_encoding.GetBytes(data)))
            {
                return UnzipStream(memStream);
            }
        }

        /// <summary>
        /// Returns true when data holds any registered marker char, which decode would read as
        /// structure. Example: a char made from byte 7 matches the TagValueSymbol key. The
        /// terminator is not a key, so it is not checked.
        /// </summary>
        public bool IsContainsWrongSymbols(string data)
        {
            var result = __elementTypeDictionary.Keys.Join(data.ToCharArray(), s => s, d => d, (s, d) => s);
            return result.Any();
        }

        /// <summary>
        /// Writes a name marker, the name or its code, and a terminator, then the attributes. After
        /// that it writes one of three endings: the children followed by a closing marker and name;
        /// the text value and a terminator followed by the closing marker and name; or, for an
        /// empty element, an inline close marker and a terminator. Dict markers are used when the
        /// name is in the name dictionary, raw markers otherwise.
        /// </summary>
        private string encodeXElement(XElement element)
        {
            string resultString = "";

            // Only the local name is written, and the name dictionary is looked up by it.
            string elementName = element.Name.LocalName;
            AddToNameStat(elementName);
            if (_attNamesDictionary.ContainsKey(elementName))
            {
                resultString = string.Format("{0}{1}{2}", __startXElementNameDict, _attNamesDictionary[elementName], __zeroTerminate);
            }
            else
            {
                resultString = string.Format("{0}{1}{2}", __startXElementNameRaw, elementName, __zeroTerminate);
            }

            if (element.HasAttributes)
            {
                string encodedAttribonteResult = encodeAttributes(element.Attributes());
                resultString = resultString + encodedAttribonteResult;
            }

            
            if (element.HasElements)
            {
                foreach (var ele in element.Elements())
                {
                    resultString = resultString + encodeXElement(ele);
                }

                // The closing name is reported to the statistics hook again, once for each time it
                // appears in the output.
                AddToNameStat(elementName);
                if (_attNamesDictionary.ContainsKey(elementName))
                {
                    resultString = resultString + string.Format("{0}{1}{2}", __stopTagDict, _attNamesDictionary[elementName], __zeroTerminate);
                }
                else
                {
                    resultString = resultString + string.Format("{0}{1}{2}", __stopTagRaw, elementName, __zeroTerminate);
                }
            }
            else if (!string.IsNullOrEmpty(element.Value))
            {
                resultString = resultString + string.Format("{0}{1}", encodeTagValue(element.Value), __zeroTerminate);

                if (_attNamesDictionary.ContainsKey(elementName))
                {
                    resultString = resultString + string.Format("{0}{1}{2}", __stopTagDict, _attNamesDictionary[elementName], __zeroTerminate);
                }
                else
                {
                    resultString = resultString + string.Format("{0}{1}{2}", __stopTagRaw, elementName, __zeroTerminate);
                }
            }
            else
            {
                resultString = resultString + string.Format("{0}{1}", __stopTagInline, __zeroTerminate);
            }
            return resultString;
        }

        /// <summary>
        /// Picks the shortest of three forms. A dictionary hit gives the dictionary-value marker
        /// plus the code. Otherwise the word-by-word form after the encoded marker is used if it is
        /// strictly shorter than the raw text, and if not, the raw text after the plain tag-value
        /// marker. The encoded form's length includes its marker, so it must save at least one char
        /// to win.
        /// </summary>
        private string encodeTagValue(string data)
        {
            AddToValueStat(data);
            if (_attValuesDictionaryReverse.ContainsKey(data))
            {
                var replacedValue = _attValuesDictionaryReverse[data];
                return string.Format("{0}{1}", __startTagDictionaryValue, replacedValue);
            }
            else
            {
                var encodedString = string.Format("{0}{1}", __startEncodedValue, encodeString(data));
                if (encodedString.Length < data.Length) return encodedString;
                else return string.Format("{0}{1}", __startTagValue, data); 
            }
        }

        /// <summary>
        /// Writes each attribute as a marker, the name or its code, a terminator, the value form
        /// from encodeAttValue, and a terminator.
        /// </summary>
        private string encodeAttributes(IEnumerable<XAttribute> attributes)
        {
            string resultString = "";
            foreach (var att in attributes)
            {
                string attName = "";
                string attValue;
                string attFullName = GetAttributeName(att);
                AddToNameStat(attFullName);
                if (_attNamesDictionary.ContainsKey(attFullName))
                {
                    attName = _attNamesDictionary[attFullName];
                    attValue = encodeAttValue(att.Value);
                    var attString = string.Format("{0}{1}{3}{2}{3}", __attDict, attName, attValue, __zeroTerminate);
                    resultString = string.Format("{0}{1}", resultString, attString);
                }
                else
                {
                    attName = attFullName;
                    attValue = encodeAttValue(att.Value);

                    var attString = string.Format("{0}{1}{3}{2}{3}", __attRaw, attName, attValue, __zeroTerminate);
                    resultString = string.Format("{0}{1}", resultString, attString);
                }
            }
            return resultString;
        }
        /// <summary>
        /// Builds the name used for dictionary lookups. An xmlns declaration of the XSI namespace
        /// becomes "xmlns:xsi", and an attribute in that namespace becomes "xsi:" plus its local
        /// name. Any other namespace is dropped, leaving the local name.
        /// </summary>
        public static string GetAttributeName(XAttribute att)
        {
            if (att.IsNamespaceDeclaration && att.Value == XsiNamespaceName)
            {
                return $"xmlns:{XsiNamespacePrefix}";
            }
            else
            {
                return $"{(att.Name.NamespaceName == XsiNamespaceName?$"{XsiNamespacePrefix}:":"")}{att.Name.LocalName}";
            }
        }

        /// <summary>
        /// Checks each attribute name against the name dictionary and each value against the value
        /// dictionary, adding one message per miss, so one attribute can add two.
        /// </summary>
        private IEnumerable<string> getAttributesNotInDictionary(IEnumerable<XAttribute> attributes)
        {

            List<string> resultList = new List<string>();
            foreach (var att in attributes)
            {
                string attName = att.Name.ToString();
                
                string attValue = att.Value;
                if(!_attNamesDictionary.ContainsKey(attName)) resultList.Add(string.Format("\"{0}\" отсутствует в словаре тегов и атрибутов", attName));
                if (!_attValuesDictionaryReverse.ContainsKey(attValue)) resultList.Add(string.Format("\"{0}\" отсутствует в словаре значений", attValue));
            }
            return resultList;
        }

        /// <summary>
        /// Works like encodeTagValue, but a dictionary hit uses the attribute-value marker. When
        /// the encoded form is not shorter, the value is written with no marker at all, and
        /// getElement then reads it as a piece whose first char is not a marker.
        /// </summary>
        private string encodeAttValue(string data)
        {
            AddToValueStat(data);
            if (_attValuesDictionaryReverse.ContainsKey(data))
            {
                var replacedValue = _attValuesDictionaryReverse[data];
                return string.Format("{0}{1}", __attValueFromDictionary, replacedValue);
            }
            else
            {
                var encodedString = string.Format("{0}{1}", __startEncodedValue, encodeString(data));
                if (encodedString.Length < data.Length) return encodedString;
                else return data;
            }

        }

        /// <summary>
        /// Splits the text via SplitEx on hyphen, comma, period, space and parentheses, then
        /// encodes piece by piece. A piece found in the value dictionary becomes the dict marker
        /// plus its code; other pieces stay raw text, and consecutive raw pieces share one raw
        /// marker. Example: pieces A (in the dictionary), x and y give the dict marker, A's code,
        /// the raw marker, x, y.
        /// </summary>
        private string encodeString(string data)
        {
            string resultString = "";

            var strs = data.SplitEx(new char[] { '-', ',', '.', ' ', '(', ')' });
            // Tracks which marker was written last; it starts as '\0' so the first raw piece
            // always gets a marker.
            char newStateOutChar = '\0';

            for (int i = 0; i < strs.Length; i++)
            {
                var stringToCompress = strs[i];
                AddToValueStat(stringToCompress);
                if (_attValuesDictionaryReverse.ContainsKey(stringToCompress))
                {
                    var replacedValue = _attValuesDictionaryReverse[stringToCompress];
                    resultString = string.Format("{0}{1}{2}", resultString, __startDictValue, replacedValue);
                    newStateOutChar = __startDictValue;
                }
                else
                {
                    if (newStateOutChar == __startRawValue)
                    {
                        resultString = resultString + stringToCompress;
                    }
                    else
                    {
                        resultString = string.Format("{0}{1}{2}", resultString, __startRawValue, stringToCompress);
                    }
                    newStateOutChar = __startRawValue;
                }
            }

            return resultString;
        }

        /// <summary>
        /// Feeds the state machine one piece at a time until the whole string is used up, then
        /// reads its Result and disposes it.
        /// </summary>
        private string decode(string data)
        {
            DecodeStateMachine decodeStateMachine = new DecodeStateMachine(_attNamesDictionary, _attValuesDictionary, __elementTypeDictionary);

            int dataIndex = 0;
            int dataLen = data.Length;
            while (dataIndex < dataLen)
            {
                var element = getElement(data, dataIndex);
                decodeStateMachine.ProcessData(new Lexem(element.ElementType, element.Value));
                // Moves past the piece and its terminator; the loop ends once the index reaches or
                // passes the length.
                dataIndex = element.StartIndex;
            }

            var result = decodeStateMachine.Result;
            decodeStateMachine.Dispose();
            return result;
        }

        /// <summary>
        /// The first char picks the element type and is stripped off. A piece with no marker, such
        /// as a raw attribute value, is typed AttValueSymbol and kept whole. An empty piece gives
        /// codeChar '\0', which is not a key, so it becomes an empty AttValueSymbol. Example: a
        /// marker, then ab, then a terminator, read from index 0, yield value ab and StartIndex 4.
        /// </summary>
        private TextElement getElement(string data, int startIndex)
        {
            TextElement element = new TextElement();

            string value = getString(data, startIndex);
            char codeChar = value.Length > 0 ? value[0] : '\0';

            if (__elementTypeDictionary.ContainsKey(codeChar))
            {
                element.ElementType = __elementTypeDictionary[codeChar];
                element.Value = value.Substring(1);
            }
            else
            {
                element.ElementType = ElementTypeEnum.AttValueSymbol;
                element.Value = value;
            }
            element.StartIndex = startIndex + value.Length + 1;
            return element;
        }

        /// <summary>
        /// Returns the text from startIndex up to the next terminator, or to the end when no
        /// terminator follows.
        /// </summary>
        private string getString(string data, int startIndex)
        {

            int endIndex = data.IndexOf(__zeroTerminate, startIndex);
            if (endIndex == -1)
            {
                return data.Substring(startIndex);
            }
            else
            {
                return data.Substring(startIndex, endIndex - startIndex);
            }
            
        }

        #region IZipApi
        /// <summary>
        /// Name this compressor reports through IZipApi.
        /// </summary>
        public string ArcName => "EncodeHelper";
        #endregion #region IZipApi

    }
}
