/*
 * Holds a QrCodeInfo, its QrCodePrefix list and ReserveData as settable properties only.
 */
using System.Collections.Generic;
namespace QRLib.Data {
    public class QrCodeComplexContainer {
        public QrCodeInfo QrCodeInfo { get; set; }

        public List<QrCodePrefix> QrCodePrefixList { get; set; }

        public ReserveData ReserveData { get; set; }
    }
}
