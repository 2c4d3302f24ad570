using Common;
using Contracts;
using Encoder;
using Encoder.Extension;
using QRLib.Extension;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace QRLib.Data {
    /// <summary>
    /// Префикс QR-кода. Содержит данные для распаковки и система контроля версий для
    /// отслеживания не порядка обработки страниц.
    /// </summary>
    public class QrCodePrefix {
        private static object __parseLocker = new object();
        private static object __unzipManyLocker = new object();
        /// <summary>
        /// Номер версии библиотеки (и кода, ее вызывающего) которой создавался QR-код для
        /// обеспечения обртаной совместимости.
        /// </summary>
        public Version Version { get; set; }
        /// <summary>
        /// Тип архиватора
        /// </summary>
        public ZipType ZipType { get; set; }
        /// <summary>
        /// Данные, записанные в QR-код и недессериализованные.
        /// </summary>
        public string NoPrefixData { get; set; }
        /// <summary>
        /// Номер страницы
        /// </summary>
        public byte Number { get; set; }
        /// <summary>
        /// Количество страниц в паспорте
        /// </summary>
        public byte Count { get; set; }
        /// <summary>
        /// Экземпляр класса архиватора
        /// </summary>
        public IZipApi ArcItem { get; set; }
        /// <summary>
        /// Данные паспорта
        /// </summary>
        public QrCodeInfo QrCodeData { get; set; }
        /// <summary>
        /// Строка для формирования QR-кода
        /// </summary>
        public string QrCodeString => $"{ToString()}" + (QrCodeData.Data);
        /// <summary>
        /// Всегда true
        /// </summary>
        public bool IsCompatibleWithCurrVersion => true;

        /// <summary>
        /// Only Parse uses this constructor, and it fills every field from the encoded string.
        /// </summary>
        private QrCodePrefix() {
        }
        /// <summary>
        /// Основной конструктор
        /// </summary>
        /// <param name="qrCodeData">Паспорт</param>
        /// <param name="zipType">Тип архиватора, который будет использоваться для распаковки данных</param>
        /// <param name="number">Номер страницы</param>
        /// <param name="count">Количество страниц</param>
        public QrCodePrefix(QrCodeInfo qrCodeData, ZipType zipType, byte number, byte count) {
            QrCodeData = qrCodeData;
            ZipType = zipType;
            Number = number;
            Count = count;
            // Stamps the running assembly version, which Parse later uses to choose the QrCodeInfo
            // layout.
            Version = Assembly.GetExecutingAssembly().GetName().Version;
        }
        /// <summary>
        /// Конструктор, определяющий версию библиотеки, которая использовалась при кодировании
        /// этой библиотекой необходиом для обеспечения обртаной совместимости
        /// если изменился какой байт в алгоритме или еще что.
        /// </summary>
        /// <param name="qrCodeData">Паспорт</param>
        /// <param name="zipType">Тип архиватора, который будет использоваться для распаковки данных</param>
        /// <param name="number">Номер страницы</param>
        /// <param name="count">Количество страниц</param>
        /// <param name="version">Зафиксированная версия библиотеки кодирования</param>
        public QrCodePrefix(QrCodeInfo qrCodeData, ZipType zipType, byte number, byte count, Version version) : this(qrCodeData, zipType, number, count) => Version = version;

        /// <summary>
        /// Раоспкаовать данные префикса и записать их в свойство паспорта
        /// </summary>
        /// <returns></returns>
        public QrCodeInfo UnzipNoPrefixData() {
            // ArcItem is set only by Parse, so on an instance built with a constructor this call
            // throws NullReferenceException.
            QrCodeData.Data = ArcItem.UnzipString(NoPrefixData);
            return QrCodeData;
        }
        /// <summary>
        /// Сформировать строку префикса
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            StringBuilder b = new StringBuilder();
            // The prefix body is: version (2 chars), compressor index (1), page number (1), page
            // count (1), then the QrCodeInfo string.
            var versionStr = EncodeHelper.GetCharArrayFromULongValue(Version.ToUShort(), 2);
            b.Append(versionStr[0]);
            b.Append(versionStr[1]);
            b.Append(EncodeHelper.GetChar(BaseQrPage.ArcEnum[ZipType]));
            b.Append(EncodeHelper.GetChar(Number));
            b.Append(EncodeHelper.GetChar(Count));
            b.Append(QrCodeData.ToString());
            // The length char goes in front so Parse knows where the compressed data begins.
            // Casting to byte truncates a length above 255, which then breaks that split.
            var length = (byte)b.ToString().Length;
            b.Insert(0, EncodeHelper.GetChar(length));
            return b.ToString();
        }
        /// <summary>
        /// Парсер строки префикса
        /// </summary>
        /// <param name="data">Строка префикса</param>
        /// <returns></returns>
        public static QrCodePrefix Parse(string data) {
            lock (__parseLocker) {
                QrCodePrefix res = new QrCodePrefix();
                var offset = EncodeHelper.GetByte(data[0]);
                // data[0] holds the prefix length, so the prefix occupies chars 1 to offset and
                // the compressed data follows it.
                var prefixInt = data.Substring(1, offset);
                res.NoPrefixData = data.Substring(offset + 1, data.Length - prefixInt.Length - 1);
                res.Version = CommonUtils.ConvertUShortToVersion((ushort)EncodeHelper.GetULongValueFromCharArray(new char[] { prefixInt[0], prefixInt[1] }));
                byte arcIndex = EncodeHelper.GetByte(prefixInt[2]);
                // Single throws when no compressor matches the stored index, so an unknown index
                // fails the parse.
                res.ZipType = BaseQrPage.ArcEnum.Where(item => item.Value == arcIndex).Single().Key;
                res.ArcItem = BaseQrPage.ArcDict.Where(a => a.Key == res.ZipType).Single().Value;
                res.Number = EncodeHelper.GetByte(prefixInt[3]);
                res.Count = EncodeHelper.GetByte(prefixInt[4]);

                if (res.Version < new Version(0, 0, 2, 51)) {
                    res.QrCodeData = QrCodeInfo.Parse(prefixInt.Substring(5, prefixInt.Length - 5));
                } else {
                    res.QrCodeData = QrCodeInfo.Parse2_51(prefixInt.Substring(5, prefixInt.Length - 5));
                }
                return res;
            }
        }
        /// <summary>
        /// Распаковка данных нескольких префиксов
        /// </summary>
        /// <param name="data">Все префиксы</param>
        /// <returns>Данные паспорта</returns>
        public static QrCodeInfo UnzipMany(params QrCodePrefix[] data) {
            // Pages may come in any order and may repeat. The first copy of each page number is
            // kept, then the pages are joined by number.
            lock (__unzipManyLocker) {
                //проверка на то что все данные корректны для распаковки
                if (data.Select(a => a.ZipType).Distinct().ToList().Count > 1)
                    throw new InvalidOperationException("Все части данных должны быть упакованы одинаковым методом");

                List<QrCodePrefix> neededForUnzip = new List<QrCodePrefix>();
                var numbers = data.Select(a => a.Number).Distinct().ToArray();

                // The page count is taken from the first prefix only. An empty array throws at
                // data[0] before this check.
                if (numbers.Length != data[0].Count) {
                    // нет возможности распаковать данные, так как отсутствуют некоторые разделы
                    throw new InvalidOperationException("Количество уникальных номеров страниц префиксов не совпадает с заявленым количеством страниц, указанном в префиксе");
                }

                foreach (var uniqNumber in numbers)
                    neededForUnzip.Add(data.First(a => a.Number == uniqNumber));

                var orderedData = neededForUnzip.OrderBy(p => p.Number).ToArray();

                StringBuilder b = new StringBuilder();

                foreach (var item in orderedData)
                    b.Append(item.NoPrefixData);

                IZipApi arc = null;
                string zipData = null;
                try {
                    arc = orderedData.First().ArcItem;
                    zipData = arc.UnzipString(b.ToString());
                    if (!zipData.IsXElement()) throw new InvalidOperationException($"В результате распаковки получили не XML-строку");
                } catch (Exception) {
                    zipData = null;
                    // If the declared compressor fails, or its output is not XML, every other
                    // registered compressor is tried on the same joined data.
                    var trialArc = BaseQrPage.ArcDict.Where(a => a.Value.ArcName != arc.ArcName)/*Перебор остальных доступных кодировщиков кроме предопределенного во внешнем префиксе*/.ToArray();
                    foreach (var altZip in trialArc) {
                        try {
                            zipData = altZip.Value.UnzipString(b.ToString());
                            if (!string.IsNullOrEmpty(zipData) && zipData.IsXElement()) break;
                        } catch {
                        }
                    }
                    if (string.IsNullOrEmpty(zipData) || (!string.IsNullOrEmpty(zipData) && !zipData.IsXElement())) {
                        // When no fallback produces XML, throw rethrows the original failure from
                        // the declared compressor.
                        throw;
                    }
                }

                if (string.IsNullOrEmpty(zipData)) throw new InvalidOperationException($"Ошибка распаковки данных: строка данных пустая");
                if (!zipData.IsXElement()) throw new InvalidOperationException($"Ошибка распаковки данных: строка не XML \"{zipData}\"");

                // The result is written into the first page's QrCodeInfo instance, and that same
                // instance is returned.
                var qrCode = orderedData.First().QrCodeData;
                qrCode.Data = zipData;

                return qrCode;
            }
        }

    }
}
