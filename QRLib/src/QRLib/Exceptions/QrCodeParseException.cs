/*
 * Exception type for QR code parse failures; its constructors pass message and inner exception to
 * Exception.
 */
using System;

namespace QRLib.Exceptions {
    public class QrCodeParseException : Exception {
        public QrCodeParseException() {
        }

        public QrCodeParseException(string text) : base(text) {
        }

        public QrCodeParseException(string text, Exception innerException) : base(text, innerException) {
        }
    }
}
