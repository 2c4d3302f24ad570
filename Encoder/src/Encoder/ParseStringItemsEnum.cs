/*
 * Kinds of item a string parser tells apart: a raw value, a dictionary value, any symbol, or a
 * zero terminator.
 */
namespace Encoder
{
	public enum ParseStringItemsEnum
	{
		RawValue,
		DictValue,
		AnySymbol,
		ZeroTerminate
	}
}
