/*
 * Brotli variant of StreamZipArc: CreateStream wraps the given stream in a BrotliStream for either
 * direction, and ArcName reports "Br".
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Encoder.Br
{
    /// <summary>
    /// Архиватор Brotli.
    /// </summary>
    public class BrArc : StreamZipArc
    {
        public BrArc(Encoding encoding, bool isUseBase64Encoding) : base(encoding, isUseBase64Encoding)
        {
        }

        protected override Stream CreateStream(Stream stream, CompressionMode mode) => new BrotliStream(stream, mode);

        public override string ArcName => "Br";
    }
}
