/*
 * Plain property holders: one QR code's bytes and size, and a collection of them with BiggerSize
 * and IsQrCodeEquals.
 */
using System.Collections.Generic;

namespace QRLib.Data {
    public class LowerQrCodeData {
        public byte[] QrCode { get; set; }

        public byte Size { get; set; }
    }

    public class LowerQrCodeDatas {
        public IEnumerable<LowerQrCodeData> QrCodes { get; set; }

        public int BiggerSize { get; set; }

        public bool IsQrCodeEquals { get; set; }
    }
}
