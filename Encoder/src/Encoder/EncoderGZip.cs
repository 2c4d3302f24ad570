/*
 * Chains two compressors: ZipString runs the dictionary encoder first and then GZip over its
 * output, and both unzip paths undo them in reverse order. The GZip and Encoder instances come
 * from ZipUtil with the code page 1251 encoding and are kept for the object's lifetime. The
 * dictionary checks are passed straight to the encoder.
 */
using System.IO;
using System.Text;
using Contracts;

namespace Encoder
{
    public class EncoderGZip : IZipApi
    {
        private Encoding _encoding;
        private IZipApi _gzip;
        private IZipApi _encoder;

        private ZipType EncoderType { get; set; }

        public EncoderGZip(ZipType zipType)
        {
            EncoderType = zipType;
            _encoding = Encoding.GetEncoding(1251);
 
            _gzip = ZipUtil.GetZIP(ZipType.GZip, _encoding, false);
            _encoder = ZipUtil.GetZIP(ZipType.Encoder, _encoding, false);
        }

        public string ZipString(string data)
        {
            var s1 = _encoder.ZipString(data);
            s1 = _gzip.ZipString(s1);
            return s1;
        }

        public string UnzipStream(MemoryStream memStream)
        {
            string unzippedString  = _gzip.UnzipStream(memStream);
            // The GZip result is turned back into code page 1251 bytes so that the encoder's
            // stream overload can read it.
            using (var enStream = new MemoryStream(_encoding.GetBytes(unzippedString)))
                return _encoder.UnzipStream(enStream);
        }

        public string UnzipString(string data)
        {
            string unzippedString = _gzip.UnzipString(data);
            var s2 = _encoder.UnzipString(unzippedString);
            return s2;
        }

        public bool IsContainsWrongSymbols(string data)
        {
            return _encoder.IsContainsWrongSymbols(data);
        }

        public System.Collections.Generic.IEnumerable<string> GetNotInDictionaryWords(string data)
        {
            return _encoder.GetNotInDictionaryWords(data);
        }

        public string ArcName => "EncoderGZip";
    }
}
