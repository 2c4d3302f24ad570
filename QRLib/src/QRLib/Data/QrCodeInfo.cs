/*
 * Carries the page and document fields of one QR code and converts them to a compact string and
 * back. ToString writes section number, three page counters, time mark, IsSpecific flag, the
 * passport number and an optional other document number; Parse2_51 reads that same layout, while
 * Parse reads an older layout with one-character page counters. Neither ToString nor the parsers
 * touch Data, so callers fill it separately. The PassportNumber and OtherDocumentNumber setters
 * check length, so construction, cloning and parsing throw InvalidOperationException on
 * out-of-range values.
 */
using Encoder;
using System;
using System.Text;

namespace QRLib.Data {
    /// <summary>
    /// Класс с данными для включения в QR-код
    /// </summary>
    public class QrCodeInfo {
        private string _passportNumber;
        /// <summary>
        /// Данные, которые будут содержится в QR-коде
        /// </summary>
        public string Data { get; set; }
        /// <summary>
        /// Номер раздела
        /// </summary>
        public byte SectionNumber { get; set; }
        /// <summary>
        /// Номер страницы раздела
        /// </summary>
        public ushort PageNumberInSection { get; set; }
        /// <summary>
        /// Количество страниц в разделе
        /// </summary>
        public ushort PageCountInSection { get; set; }
        /// <summary>
        /// Количество страниц в документе
        /// </summary>
        public ushort PageCountInDocument { get; set; }
        /// <summary>
        /// Номер паспорта (10 цифр), обязательное значение
        /// </summary>
        public string PassportNumber
        {
            get => _passportNumber;
            set {
                // Null, empty or any length other than 10 is rejected; only the length is checked,
                // not whether the characters are digits.
                if (string.IsNullOrEmpty(value))
                    throw new InvalidOperationException("Номер паспорта должен быть значимым");

                if (value.Length != 10)
                    throw new InvalidOperationException("Номер паспорта должен быть 10 символов");

                _passportNumber = value;
            }
        }
        private string _otherDocumentNumber;
        /// <summary>
        /// Номер иного документа (для Рос. граждан - внутрен. паспорт)
        /// </summary>
        public string OtherDocumentNumber
        {
            get => _otherDocumentNumber;
            set {
                // Null is stored without checks; only lengths over 20 are rejected, so an empty
                // string passes.
                if (value != null) {
                    if (value.Length > 20) throw new InvalidOperationException("Номер документа (серия вместе с номером) не может быть более чем 20 символов. Сократите текст или запишите необходимые данные в поле \"выдан\"");
                }
                _otherDocumentNumber = value;
            }
        }
        /// <summary>
        /// Признак того, что форма документа была изменена
        /// </summary>
        public bool IsSpecific { get; set; }
        /// <summary>
        /// Временная марка работы пользователя с QR-кодом
        /// </summary>
        public DateTime TimeMark { get; set; }
        /// <summary>
        /// Текущая временная марка
        /// </summary>
        public static DateTime CurrentTimeMark { get; set; }

        /// <summary>
        /// Static lock shared by Parse and Parse2_51, so only one parse runs at a time across all
        /// threads.
        /// </summary>
        private static object __parseLocker = new object();
        static QrCodeInfo() {
            // CurrentTimeMark starts as DateTime.MinValue; nothing in this class sets it
            // afterwards.
            CurrentTimeMark = DateTime.MinValue;
        }
        private QrCodeInfo() {
            //для того чтобы по умолчанию было указано другое
            //значение нежели DateTime.MinValue
            this.TimeMark = new DateTime(1900, 1, 1);
        }

        public QrCodeInfo(string data, byte sectionNumber, ushort pageNumberInSection, ushort pageCountInSection, ushort pageCountInDocument, string passportNumber, string otherDocumentNumber, bool isSpecific, DateTime timeMark) {
            this.Data = data;
            SectionNumber = sectionNumber;
            PageNumberInSection = pageNumberInSection;
            PageCountInSection = pageCountInSection;
            PageCountInDocument = pageCountInDocument;
            // Assigned through the validating setters, so a bad passport or other document number
            // throws before IsSpecific and TimeMark are set.
            PassportNumber = passportNumber;
            OtherDocumentNumber = otherDocumentNumber;
            IsSpecific = isSpecific;
            TimeMark = timeMark;
        }

        /// <summary>
        /// Every value goes back through the setters, so cloning an instance whose PassportNumber
        /// was never assigned throws; string Clone returns the same instance.
        /// </summary>
        public QrCodeInfo Clone() => new QrCodeInfo {
            Data = this.Data?.Clone() as string,
            PageCountInDocument = this.PageCountInDocument,
            PageCountInSection = this.PageCountInSection,
            PageNumberInSection = this.PageNumberInSection,
            SectionNumber = this.SectionNumber,
            TimeMark = this.TimeMark,
            PassportNumber = this.PassportNumber,
            OtherDocumentNumber = this.OtherDocumentNumber,
            IsSpecific = this.IsSpecific
        };

        public override string ToString() {
            // ToBinary packs ticks and DateTime Kind into one long; the unchecked cast to ulong
            // keeps the bit pattern, so the parsers' cast back to long and FromBinary restore the
            // same value.
            var t = TimeMark.ToBinary();
            var timeMarkData = EncodeHelper.GetCharArrayFromULongValue((ulong)t, 8);
            var timeMarkToString = new StringBuilder();
            foreach (var item in timeMarkData)
                timeMarkToString.Append(item);
            var specific = IsSpecific ? "1" : "0";
            var res = new StringBuilder();
            // Layout: 1 char section, 2 chars for each of the three counters, 8 for the time mark,
            // 1 flag and 10 for the passport, 26 in all; an other document number "AB123" makes it
            // 31.
            res.Append(EncodeHelper.GetChar(SectionNumber));
            res.Append(EncodeHelper.GetCharArrayFromUintValue(PageNumberInSection, 2));
            res.Append(EncodeHelper.GetCharArrayFromUintValue(PageCountInSection, 2));
            res.Append(EncodeHelper.GetCharArrayFromUintValue(PageCountInDocument, 2));
            res.Append(timeMarkToString.ToString());
            res.Append(specific);
            res.Append(PassportNumber);
            // The other document number has no length marker; the parsers take everything after
            // the fixed part as that number.
            if (!string.IsNullOrEmpty(OtherDocumentNumber))
                res.Append(OtherDocumentNumber);
            return res.ToString();
        }

        public static QrCodeInfo Parse(string data) {
            lock (__parseLocker) {
                QrCodeInfo res = new QrCodeInfo();
                // Older layout: one character per page counter, so the fixed part is
                // 1+1+1+1+8+1+10 = 23 characters and each counter holds only a byte value.
                res.SectionNumber = EncodeHelper.GetByte(data[0]);
                res.PageNumberInSection = EncodeHelper.GetByte(data[1]);
                res.PageCountInSection = EncodeHelper.GetByte(data[2]);
                res.PageCountInDocument = EncodeHelper.GetByte(data[3]);
                var t = data.Substring(4, 8);
                res.TimeMark = DateTime.FromBinary((long)EncodeHelper.GetULongValueFromCharArray(t.ToCharArray()));
                var specific = data.Substring(12, 1);
                res.IsSpecific = specific == "1";
                // Data shorter than 23 characters makes Substring throw
                // ArgumentOutOfRangeException.
                res.PassportNumber = data.Substring(13, 10);
                if (data.Length > 23) {
                    // Trim removes surrounding spaces; the setter still rejects a result longer
                    // than 20 characters.
                    res.OtherDocumentNumber = data.Substring(23, data.Length - 23).Trim();
                }

                
                return res;
            }
        }
        public static QrCodeInfo Parse2_51(string data, bool version2100orMore=false) {
            lock (__parseLocker) {
                QrCodeInfo res = new QrCodeInfo();
                res.SectionNumber = EncodeHelper.GetByte(data[0]);
                // Each counter is read from two characters, matching what ToString writes, so
                // Parse2_51(info.ToString()) restores every field but Data.
                res.PageNumberInSection = (ushort)EncodeHelper.GetUintValueFromCharArray(data.Substring(1, 2).ToCharArray());
                res.PageCountInSection = (ushort)EncodeHelper.GetUintValueFromCharArray(data.Substring(3, 2).ToCharArray());
                res.PageCountInDocument = (ushort)EncodeHelper.GetUintValueFromCharArray(data.Substring(5, 2).ToCharArray());
                var t = data.Substring(7, 8);
                res.TimeMark = DateTime.FromBinary((long)EncodeHelper.GetULongValueFromCharArray(t.ToCharArray()));
                var specific = data.Substring(15, 1);
                res.IsSpecific = specific == "1";
                res.PassportNumber = data.Substring(16, 10);
                // The fixed part is 26 characters; a 31-character string leaves 5 characters,
                // trimmed, as OtherDocumentNumber.
                var offset = 26/*16+10 */;
                if (data.Length >offset) {
                    res.OtherDocumentNumber = data.Substring(offset, data.Length - offset).Trim();
                }


                return res;
            }
        }

        /// <summary>
        /// Compares all nine properties including Data; objects returned by the parsers have Data
        /// null, so they match a source only if its Data is also null.
        /// </summary>
        public override bool Equals(object obj) {
            QrCodeInfo secondObj = obj as QrCodeInfo;
            if (secondObj == null) return false;

            return secondObj.IsSpecific == this.IsSpecific &&
                secondObj.Data == this.Data &&
                secondObj.OtherDocumentNumber == this.OtherDocumentNumber &&
                secondObj.PageCountInDocument == this.PageCountInDocument &&
                secondObj.PageCountInSection == this.PageCountInSection &&
                secondObj.PageNumberInSection == this.PageNumberInSection &&
                secondObj.PassportNumber == this.PassportNumber &&
                secondObj.SectionNumber == this.SectionNumber &&
                secondObj.TimeMark == this.TimeMark;
        }
    }
}
