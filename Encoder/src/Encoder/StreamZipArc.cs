/*
 * Shared compress and decompress path for the stream-based archivers; a subclass supplies only the
 * compression stream through CreateStream and a name. ZipString and UnzipString reverse each other
 * when both sides use the same encoding and Base64 setting. UnzipString rebuilds the bytes and
 * delegates to UnzipStream.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using Contracts;

namespace Encoder
{
    /// <summary>
    /// Общая часть архиваторов на потоках сжатия (Zip, GZip, Br): строка переводится в байты
    /// кодировкой архиватора и сжимается; сжатые байты возвращаются строкой в той же кодировке
    /// (в 1251 любой байт 0-255 переживает обратное преобразование) либо Base64.
    /// </summary>
    public abstract class StreamZipArc : BaseZipArc, IZipApi
    {
        private readonly Encoding _encoding;

        protected StreamZipArc(Encoding encoding, bool isUseBase64Encoding) : base(isUseBase64Encoding)
        {
            _encoding = encoding;
        }

        protected abstract Stream CreateStream(Stream stream, CompressionMode mode);

        public string ZipString(string data)
        {
            using (var memStream = new MemoryStream())
            {
                using (var zipStream = CreateStream(memStream, CompressionMode.Compress))
                {
                    var bytes = _encoding.GetBytes(data);
                    zipStream.Write(bytes, 0, bytes.Length);
                }
                // ToArray is taken only after the compression stream is disposed, because the last
                // compressed block is flushed on dispose. MemoryStream.ToArray still works after
                // the stream is closed.
                var zipped = memStream.ToArray();
                return _isUseBase64Encoding ? Convert.ToBase64String(zipped) : _encoding.GetString(zipped);
            }
        }

        public string UnzipStream(MemoryStream memStream)
        {
            // Decompression starts at the stream's current position. The shown subclasses do not
            // leave the stream open, so the caller's memStream is closed when this returns.
            using (var zipStream = CreateStream(memStream, CompressionMode.Decompress))
            using (var reader = new StreamReader(zipStream, _encoding))
                return reader.ReadToEnd();
        }

        public string UnzipString(string data)
        {
            // Convert.FromBase64String throws FormatException for input that is not valid Base64.
            var bytes = _isUseBase64Encoding ? Convert.FromBase64String(data) : _encoding.GetBytes(data);
            using (var memStream = new MemoryStream(bytes))
                return UnzipStream(memStream);
        }

        public bool IsContainsWrongSymbols(string data) => false;

        public IEnumerable<string> GetNotInDictionaryWords(string data) => Enumerable.Empty<string>();

        public abstract string ArcName { get; }
    }
}
