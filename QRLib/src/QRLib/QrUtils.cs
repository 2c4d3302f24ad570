using System;
using System.Linq;
using QRLib.Data;
using QRLib.Exceptions;

namespace QRLib
{
    /// <summary>
    /// Разбор QR-кодов прежнего формата: версии префикса с Build 0 (кроме 0.0.0.37), собранные до
    /// настройки круглой скобки и кавычек. Раскладка данных этих версий в исходниках отсутствует,
    /// поэтому такие коды не разбираются: исключение называет версию, которой собраны коды.
    /// </summary>
    public class QrUtils
    {
        public QrCodeComplexContainer ParseFirstPageQrCodesComplex(string[] datas)
        {
            throw notSupported(datas);
        }

        public QrCodeComplexContainer ParseLowerQrCodesComplex(string data1, string data2)
        {
            throw notSupported(data1, data2);
        }

        private static QrCodeParseException notSupported(params string[] datas)
        {
            var version = QrCodePrefix.Parse(datas.First(a => !string.IsNullOrEmpty(a))).Version;
            return new QrCodeParseException($"QR-коды версии {version} собраны в прежнем формате (до версии 0.0.0.37), его разбор не поддерживается");
        }
    }
}
