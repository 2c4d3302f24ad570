/*
 * Renders EAN-13 barcode images from digit strings and connects them to Spravka4Ean13. Get4Codes
 * turns a record's four 12-digit strings into images with check digits, and Parse hands four
 * scanned strings back to Spravka4Ean13.Parse. Rendering goes through
 * Fenvovia.EncoderSettings.Instance, which must be set before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZXing;
using ZXing.Common;
using ZXing.Common.ReedSolomon;
using EAN13Lib;
using Encoder.Extension;

namespace EAN13Lib
{
    public class EAN13Utils
    {
        static object __locker = new object();
        
        public EAN13Utils()
        {
           
        }

        public byte[] GetData(string digits, int imgWidth, int imgHeight, bool showDigits = false)
        {
            return getCodeByteArray(BarcodeFormat.EAN_13, digits, imgWidth, imgHeight, showDigits);
        }

        public IEnumerable<Data.BarCodeData> Get4Codes(Data.Spravka4Ean13 data, int imgWidth, int imgHeight, bool showDigits = false)
        {
            List<Data.BarCodeData> retList = new List<Data.BarCodeData>();

            foreach (string digits in data.GetData().ToArray())
            {
                var barCodeDigits = digits;

                // ZXing's CalculateChecksumDigitModulo10 returns the 12 digits with the EAN check
                // digit appended, making 13.
                if (barCodeDigits.Length == 12)
                    barCodeDigits = ZXing.OneD.OneDimensionalCodeWriter.CalculateChecksumDigitModulo10(barCodeDigits);

                retList.Add(new Data.BarCodeData(GetData(barCodeDigits, imgWidth, imgHeight, showDigits), barCodeDigits));
            }

            return retList;
        }

        public Data.Spravka4Ean13 Parse(string[] stringItems)
        {
            for (var i = 0; i < stringItems.Length; i++)
            {
                // Left-pads with zeros to 13 so the fixed positions the part parsers read line up;
                // the caller's array is changed in place.
                if (stringItems[i].Length < 13)
                    stringItems[i] = "0".Replicate(13 - stringItems[i].Length) + stringItems[i];
            }

            var res = Data.Spravka4Ean13.Parse(stringItems);

            return res;
        }

        private byte[] getCodeByteArray( BarcodeFormat format, string data, int imgWidth, int imgHeight, bool showDigits = false)
        {

            if (data.ToCharArray().Where(a => !char.IsDigit(a)).Any())
                throw new InvalidOperationException(string.Format("Ошибка формирования {0}: Строка \"{1}\" содержит символы, отличные от цифр", format, data));

            // Accepts 12 digits, or 13 with the check digit.
            if (data.Length < 12 || data.Length > 13)
                throw new InvalidOperationException(string.Format("Ошибка формирования {0}: Длина строки \"{1}\" должна быть 12 или 13 символов", format, data));

            // Without digits the image is a pure barcode with no text; Margin is 0 either way.
            bool noMargins = !showDigits;

            EncodingOptions encodeOptions = new EncodingOptions { Width = imgWidth, Height = imgHeight, Margin = 0, PureBarcode = noMargins };

            

            return Fenvovia.EncoderSettings.Instance.CreateBmpFromString(format, encodeOptions, data);
        }

        public static string FixNoDigitCharsInString(string data, char replaceChar)
        {
            // The nested lock in IsContainsNoDigit takes the same Monitor, which is reentrant, so
            // it doesn't block; "12a4" with '0' gives "1204".
            lock(__locker)
                return IsContainsNoDigit(data) ? new string(data.ToCharArray().Select(c => char.IsDigit(c) ? c : replaceChar).ToArray()) : data;
        }

        public static bool IsContainsNoDigit(string data) 
        {
            lock (__locker) return data.ToCharArray().Where(a => !char.IsDigit(a)).Any();
        }
    }
}
