/*
 * Kinds of symbol that mark start and stop tags, attributes and values, each either from a
 * dictionary or raw, plus None.
 */
namespace Encoder
{
	public enum ElementTypeEnum
	{
		StartTagSymbolDict,
		StartTagSymbolRaw,
		StopTagSymbolDict,
		StopTagSymbolRaw,
		StopTagInLineSymbol,
		TagValueSymbol,
		TagValueFromDictionarySymbol,
		AttributeDictSymbol,
		AttributeRawSymbol,
		AttValueSymbol,
		AttValueFromDictionarySymbol,
		RawValueSymbol,
		DictValueSymbol,
		StartEncodedValueSymbol,
		None
	}
}
