/*
 * Maps a ZipType value to a newly built IZipApi implementation, passing the text encoding and
 * Base64 flag on to whichever archiver class takes them.
 */
using System;
using System.Text;
using Contracts;

namespace Encoder 
{
    public static class ZipUtil
    {
        /// <summary>
        /// Builds the archiver for the given type; isBase64 applies only to Zip, GZip and Br.
        /// </summary>
        public static IZipApi GetZIP(ZipType zipType, Encoding encoding, bool isBase64)
        {
            IZipApi zipApi;
            switch (zipType)
            {
                case ZipType.Zip:
                    zipApi = new Zip.ZipArc(encoding, isBase64);
                    break;
                case ZipType.GZip:
                // GZip and Gzip are separate enum members, and both give the same GZipArc.
                case ZipType.Gzip:
                    zipApi = new GZip.GZipArc(encoding, isBase64);
                    break;
                case ZipType.Br:
                    zipApi = new Br.BrArc(encoding, isBase64);
                    break;
                case ZipType.No:
                    zipApi = new NoArc(encoding);
                    break;

                // EncoderGZip and EncodeHelper get only the zip type, so the encoding and Base64
                // arguments are not used for them.
                case ZipType.EncoderGZip:
                    zipApi = new EncoderGZip(zipType);
                    break;

                case ZipType.Encoder:
                    zipApi = new EncodeHelper(zipType);
                    break;
                default:
                    // An unknown type throws instead of returning null.
                    throw new InvalidOperationException("Неожиданный тип архиватора");
            }
            // Each call builds a new instance, and nothing is cached between calls.
            return zipApi;
        }


    }
}
