/*
 * Contract for zipping and unzipping strings and checking words against a dictionary, plus an enum
 * listing the archive types.
 */
namespace Contracts
{
	public interface IZipApi
	{
		String ZipString(String data);
		String UnzipStream(MemoryStream memStream);
		String UnzipString(String data);
		bool IsContainsWrongSymbols(String data);
		IEnumerable<String> GetNotInDictionaryWords(String data);
		String ArcName { get; }
	}

	public enum ZipType
	{
		Zip,
		GZip,
		Encoder,
		EncoderGZip,
		No, Br, Gzip, Full, Max
	}
}
