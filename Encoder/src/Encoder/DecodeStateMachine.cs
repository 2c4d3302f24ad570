/*
 * Rebuilds an XElement tree from an ordered series of lexems and turns it into a string once
 * complete. ProcessData works as a small state machine. While an attribute name is pending, the
 * next lexem must be that attribute's value. Otherwise the lexem opens, fills or closes the
 * element on top of a stack of open elements. Encoded values go to a fresh
 * ParseEncodedStringStateMachine, and Result reads the root element.
 */
using Encoder.Extension;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Encoder
{
    /// <summary>
    /// Обратный к encodeXElement разбор: записи (лексемы) приходят по порядку - начало тега
    /// (словарное или как есть), атрибуты (имя, затем запись значения), значение тега либо
    /// вложенные элементы, затем закрывающий тег или признак пустого тега. Результат - XML-строка
    /// в виде ToStringWithReplace (только локальные имена, префикс xsi).
    /// </summary>
    public class DecodeStateMachine : IDisposable
    {
        /// <summary>
        /// Maps code to word for tag and attribute names, built by swapping the constructor's
        /// dictionary. ToDictionary throws ArgumentException if two words share one code.
        /// </summary>
        private Dictionary<string, string> _namesDictionaryReverse;
        private Dictionary<string, string> _valuesDictionary;
        private Dictionary<char, ElementTypeEnum> _elementTypeDictionary;

        /// <summary>
        /// Open elements, innermost on top. Attributes, values and child elements always go to the
        /// top one, and Peek throws InvalidOperationException when nothing is open.
        /// </summary>
        private Stack<XElement> _elements = new Stack<XElement>();
        /// <summary>
        /// Set by a start tag that arrives while the stack is empty, so a later top-level element
        /// would replace it.
        /// </summary>
        private XElement _root;
        /// <summary>
        /// Имя атрибута, для которого ожидается запись значения; null - значение не ожидается.
        /// </summary>
        private string _attributeName;

        /// <param name="namesDictionary">слово -> код (словарь тегов и атрибутов)</param>
        /// <param name="valuesDictionary">код -> слово (словарь значений)</param>
        public DecodeStateMachine(Dictionary<string, string> namesDictionary, Dictionary<string, string> valuesDictionary, Dictionary<char, ElementTypeEnum> elementTypeDictionary)
        {
            _namesDictionaryReverse = namesDictionary.ToDictionary(a => a.Value, a => a.Key);
            _valuesDictionary = valuesDictionary;
            _elementTypeDictionary = elementTypeDictionary;
        }

        /// <summary>
        /// Stays null until the first start tag has been processed.
        /// </summary>
        public string Result => _root?.ToStringWithReplace();

        public void ProcessData(Lexem lexem)
        {
            if (_attributeName != null)
            {
                string attValue;
                switch (lexem.ElementType)
                {
                    case ElementTypeEnum.AttValueFromDictionarySymbol:
                        // This lookup and the other dictionary lookups throw KeyNotFoundException
                        // for a code missing from their dictionary.
                        attValue = _valuesDictionary[lexem.Value];
                        break;
                    case ElementTypeEnum.StartEncodedValueSymbol:
                        attValue = parseEncodedString(lexem.Value);
                        break;
                    case ElementTypeEnum.AttValueSymbol:
                        attValue = lexem.Value;
                        break;
                    default:
                        throw new InvalidOperationException(string.Format("Ожидалось значение атрибута {0}, получено {1}", _attributeName, lexem.ElementType));
                }
                // XElement.Add throws InvalidOperationException if the element already has an
                // attribute with the same XName.
                _elements.Peek().Add(new XAttribute(getAttributeXName(_attributeName), attValue));
                // Cleared so that the following lexem is read as structure again.
                _attributeName = null;
                return;
            }

            switch (lexem.ElementType)
            {
                case ElementTypeEnum.StartTagSymbolDict:
                    startElement(_namesDictionaryReverse[lexem.Value]);
                    break;
                case ElementTypeEnum.StartTagSymbolRaw:
                    startElement(lexem.Value);
                    break;
                case ElementTypeEnum.AttributeDictSymbol:
                    _attributeName = _namesDictionaryReverse[lexem.Value];
                    break;
                case ElementTypeEnum.AttributeRawSymbol:
                    _attributeName = lexem.Value;
                    break;
                case ElementTypeEnum.TagValueSymbol:
                    // Setting XElement.Value replaces all existing content, including child
                    // elements added earlier.
                    _elements.Peek().Value = lexem.Value;
                    break;
                case ElementTypeEnum.TagValueFromDictionarySymbol:
                    _elements.Peek().Value = _valuesDictionary[lexem.Value];
                    break;
                case ElementTypeEnum.StartEncodedValueSymbol:
                    _elements.Peek().Value = parseEncodedString(lexem.Value);
                    break;
                case ElementTypeEnum.StopTagSymbolDict:
                case ElementTypeEnum.StopTagSymbolRaw:
                case ElementTypeEnum.StopTagInLineSymbol:
                    // All three closing forms only pop; the closing name is not compared with the
                    // open element.
                    _elements.Pop();
                    break;
                default:
                    throw new InvalidOperationException(string.Format("Неожиданная лексема {0} в потоке данных", lexem.ElementType));
            }
        }

        private void startElement(string name)
        {
            var element = new XElement(name);
            if (_elements.Count > 0)
                _elements.Peek().Add(element);
            else
                _root = element;
            _elements.Push(element);
        }

        /// <summary>
        /// Имена атрибутов записаны через EncodeHelper.GetAttributeName: "xmlns:xsi" и "xsi:имя".
        /// </summary>
        private static XName getAttributeXName(string name)
        {
            // Example: "xmlns:xsi" becomes local name "xsi" in the XNamespace.Xmlns namespace,
            // which writes a namespace declaration.
            if (name.StartsWith("xmlns:"))
                return XNamespace.Xmlns + name.Substring("xmlns:".Length);
            // Example: "xsi:type" becomes local name "type" in the XsiNamespaceName namespace. The
            // prefix text itself is not kept.
            if (name.StartsWith(EncodeHelper.XsiNamespacePrefix + ":"))
                return XNamespace.Get(EncodeHelper.XsiNamespaceName) + name.Substring(EncodeHelper.XsiNamespacePrefix.Length + 1);
            return name;
        }

        private string parseEncodedString(string data)
        {
            using (var parser = new ParseEncodedStringStateMachine(_elementTypeDictionary, _valuesDictionary))
            {
                foreach (var symbol in data)
                    parser.Process(symbol);
                // A '\0' is fed after the last character as a terminating symbol before Result is
                // read. An empty data string sends only this symbol.
                parser.Process('\0');
                return parser.Result;
            }
        }

        #region IDispose
        public void Dispose()
        {
            // After Dispose, Result returns null.
            _elements.Clear();
            _root = null;
        }
        #endregion IDispose
    }
}
