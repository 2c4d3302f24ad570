/*
 * GZip variant of StreamZipArc: CreateStream wraps the given stream in a GZipStream for
 * compression or decompression, and ArcName reports "GZip".
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Encoder.GZip
{
    /// <summary>
    /// Архиватор GZip.
    /// </summary>
    public class GZipArc : StreamZipArc
    {
        public GZipArc(Encoding encoding, bool isUseBase64Encoding) : base(encoding, isUseBase64Encoding)
        {
        }

        protected override Stream CreateStream(Stream stream, CompressionMode mode) => new GZipStream(stream, mode);

        public override string ArcName => "GZip";
    }
}
