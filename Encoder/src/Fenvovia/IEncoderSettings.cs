/*
 * Contract for turning a data string into barcode image bytes, using a given ZXing format and
 * options.
 */
using ZXing;
using ZXing.Common;

namespace Fenvovia
{
	public interface IEncoderSettings
	{
		byte[] CreateBmpFromString(BarcodeFormat format, EncodingOptions options, string data);
	}
}
