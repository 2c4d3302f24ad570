/*
 * Pass-through IZipApi. ZipString and UnzipString return their input unchanged, and UnzipStream
 * decodes every byte of the memory stream with the given encoding, whatever its position. The
 * symbol and dictionary checks report nothing.
 */
using System.IO;
using System.Text;
using Contracts;

namespace Encoder
{
    /// <summary>
    /// Архиватор без сжатия: данные передаются как есть.
    /// </summary>
    public class NoArc : IZipApi
    {
        private readonly Encoding _encoding;

        public NoArc(Encoding encoding)
        {
            _encoding = encoding;
        }

        public string ZipString(string data) => data;

        public string UnzipStream(MemoryStream memStream) => _encoding.GetString(memStream.ToArray());

        public string UnzipString(string data) => data;

        public bool IsContainsWrongSymbols(string data) => false;

        public IEnumerable<string> GetNotInDictionaryWords(string data) => Enumerable.Empty<string>();

        public string ArcName => "No";
    }
}
