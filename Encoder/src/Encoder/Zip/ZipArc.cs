/*
 * Raw Deflate variant of StreamZipArc: CreateStream returns a DeflateStream, so output carries no
 * GZip or ZIP header, and ArcName reports "Zip".
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Encoder.Zip
{
    /// <summary>
    /// Архиватор Deflate.
    /// </summary>
    public class ZipArc : StreamZipArc
    {
        public ZipArc(Encoding encoding, bool isUseBase64Encoding) : base(encoding, isUseBase64Encoding)
        {
        }

        protected override Stream CreateStream(Stream stream, CompressionMode mode) => new DeflateStream(stream, mode);

        public override string ArcName => "Zip";
    }
}
