/*
 * Turns one page's data into QR images for a first page laid out as one 69 code and two 85 codes,
 * and rebuilds the data from scanned code strings. GetQrCodes compresses a clone of the data, then
 * either puts it into two 85 codes with an optional reserve code in the 69 slot, or spreads it
 * over all three sizes through get3QrCodeNormal. Each getQrCodeBytes call is followed by
 * QrCodeStringsAdd, which appends the string just encoded, so QrCodeStrings stays index-aligned
 * with the returned images. Parse does the reverse: it reads each string's prefix, requires a
 * single version, and picks either the complex parser or its own reserve-aware unzip.
 */
namespace QRLib
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Contracts;
    using Data;
    using ZXing;
    using ZXing.Common;
    using ZXing.QrCode.Internal;

    public class FirstPageQrCodes : BaseQrPage
    {
        private int[] _matrixSizes;
        /// <summary>
        /// Built lazily once per instance; the order matches the first page layout: one 69 code
        /// then two 85 codes.
        /// </summary>
        protected override int[] matrixSizes
        {
            get
            {
                if (_matrixSizes == null)
                {
                    // 2/3 from 85 and 3/3 from 85.
                    _matrixSizes = new int[] {69, 85, 85};
                }

                return _matrixSizes;
            }
        }

        public FirstPageQrCodes()
        {
        }

        public FirstPageQrCodes(ReserveData reserve) : base(reserve)
        {
        }

        public IEnumerable<byte[]> GetQrCodes(QrCodeInfo qrCodeData)
        {
            byte[] imgData = null;
            // checkIsInSize picks the shortest archiver and returns the compressed string in
            // encodedData; every later step encodes that string with arc, never the raw
            // qrCodeData.Data.
            if (!checkIsInSize(qrCodeData, out string encodedData, out ZipType arc))
            {
                throw new InvalidOperationException(
                    "Данные превышают размер, допустимый для упаковки в 3 QR-кода");
            }

            // Resets shared static state before encoding, so concurrent calls on different pages
            // affect each other.
            QrCodeInfo.CurrentTimeMark = qrCodeData.TimeMark;
            ReserveData.LastStoredPropertyIndex = -1;

            List<byte[]> retLst = new List<byte[]>();
            QrCodeInfo qrCodeInfoParam = qrCodeData.Clone();
            qrCodeInfoParam.Data = encodedData;
            // Prefix length is measured with number and count of 0 and then used as the per-code
            // overhead when sizing each chunk.
            int fakePrefixLen = new QrCodePrefix(qrCodeInfoParam, arc, 0, 0).ToString().Length;
            // First tries to fit everything into two 85 codes, leaving the 69 slot free for the
            // reserve code.
            EclRanges eclRanges = checkIsInSize(qrCodeInfoParam, new [] {85, 85});
            // A null result means no level fits the data into two 85 codes, so the three-code
            // layout is used instead.
            if (eclRanges != null)
            {
                // Without a reserve the three-code layout is used even when two 85 codes would be
                // enough.
                if (_reserve == null)
                    get3QrCodeNormal(retLst, qrCodeInfoParam, arc, fakePrefixLen);
                else
                {
                    ZipType resArc;
                    EclRanges resEclRanges;

                    // The reserve is packed into the 69 code with number 0 and count 1; Parse uses
                    // that pair to recognise it.
                    QrCodeInfo resQrCodeInfo = _reserve.GetQrString(qrCodeInfoParam, 69,
                                                                   out resArc, out resEclRanges);
                    // When GetQrString returns null, no reserve image is added and the page holds
                    // only the data codes.
                    if (resQrCodeInfo != null)
                    {
                        imgData = getQrCodeBytes(resQrCodeInfo, resArc, 0, 1,
                                                 resEclRanges, 69, 0,
                                                 resQrCodeInfo.Data.Length);
                        retLst.Add(imgData);
                        QrCodeStringsAdd();
                    }

                    // When the data fits in one 85 code, the same image is added twice so the page
                    // still gets two data codes.
                    if (eclRanges.RangeList.Single(a => a.MatrixSize == 85).BytesTo >=
                        (qrCodeInfoParam.Data.Length + fakePrefixLen))
                    {
                        // A clone is passed because getQrCodeBytes overwrites Data with the
                        // substring, and qrCodeInfoParam must keep the full data.
                        imgData = getQrCodeBytes(qrCodeInfoParam.Clone(), arc, 1, 1,
                                                 eclRanges, 85, 0,
                                                 qrCodeInfoParam.Data.Length);
                        retLst.Add(imgData);
                        retLst.Add(imgData);
                        // The string is added twice as well, matching the duplicated image in
                        // retLst.
                        QrCodeStringsAdd();
                        QrCodeStringsAdd();
                    }
                    else
                    {
                        int offset = 0;
                        // Halves the data by character count; with an odd length the second code
                        // gets the extra character.
                        int len = qrCodeInfoParam.Data.Length / 2;
                        imgData = getQrCodeBytes(qrCodeInfoParam.Clone(), arc,
                                                 1, 2,
                                                 eclRanges, 85, offset, len);
                        retLst.Add(imgData);
                        QrCodeStringsAdd();
                        offset += len;
                        // The second length is taken from what remains after the first chunk, so
                        // no characters are lost when the length is odd: 301 chars give chunks of
                        // 150 and 151.
                        len = qrCodeInfoParam.Data.Length - offset;

                        imgData = getQrCodeBytes(qrCodeInfoParam.Clone(), arc,
                                                 2, 2,
                                                 eclRanges, 85, offset, len);
                        retLst.Add(imgData);
                        QrCodeStringsAdd();
                    }
                }
            }
            else
                get3QrCodeNormal(retLst, qrCodeInfoParam, arc, fakePrefixLen);

            return retLst;
        }

        /// <summary>
        /// Fills codes numbered 1 to 3 of 3 in the order 69, 85, 85, taking substrings of the
        /// already compressed data in qrCodeInfo.
        /// </summary>
        private void get3QrCodeNormal(List<byte[]> lst,
                                      QrCodeInfo qrCodeInfo,
                                      ZipType arc,
                                      int fakePrefixLen)
        {
            byte[] imgData = null;

            // Fill order is the 69 code up to its capacity, then the remainder split evenly over
            // two 85 codes.
            EclRanges eclRanges = checkIsInSize(qrCodeInfo, new []{69, 85, 85});
            // GetQrCodes has already checked these same compressed data against sizes {69, 85, 85}
            // at every level, so null here contradicts that check, as the message states.
            if (eclRanges == null)
            {
                throw new InvalidOperationException(
                    "Проверка показала, что данные могут поместиться в 3 qr-кода, " +
                    "но уровень коррекции ошибок получить не удалось.");
            }

            EclRange range = eclRanges.RangeList.Single(a => a.MatrixSize == 69);
            int offset = 0;
            // The first code takes as many data chars as the 69 range allows after the prefix.
            // E.g. BytesTo 100, prefix 10, 251 chars: first gets 90, second (251 - 90) / 2 = 80,
            // third the remaining 81.
            int len = range.BytesTo - fakePrefixLen;
            // Short data fills only the first code; the later codes then get empty substrings.
            if (qrCodeInfo.Data.Length < len + offset) len = qrCodeInfo.Data.Length;
            imgData = getQrCodeBytes(qrCodeInfo.Clone(), arc,
                                     1, 3,
                                     eclRanges, 69, offset, len);
            lst.Add(imgData);
            QrCodeStringsAdd();
            offset = len;
            // Integer division leaves any odd character to the third code; with 50 chars the first
            // code takes all 50, so both later lengths are 0.
            len = (qrCodeInfo.Data.Length - offset) / 2;
            if (qrCodeInfo.Data.Length < len + offset) len = qrCodeInfo.Data.Length;
            imgData = getQrCodeBytes(qrCodeInfo.Clone(), arc,
                                     2, 3,
                                     eclRanges, 85, offset, len);
            lst.Add(imgData);
            QrCodeStringsAdd();
            offset += len;
            len = qrCodeInfo.Data.Length - offset;
            if (qrCodeInfo.Data.Length < len + offset) len = qrCodeInfo.Data.Length;
            imgData = getQrCodeBytes(qrCodeInfo.Clone(), arc,
                                     3, 3,
                                     eclRanges, 85, offset, len);
            lst.Add(imgData);
            QrCodeStringsAdd();
        }

        public override QrCodeComplexContainer Parse(params string[] datas)
        {
            List<QrCodePrefix> prefixes = new List<QrCodePrefix>();
            foreach (string data in datas)
            {
                // Empty or null strings are skipped, so unscanned codes can be passed as blanks.
                if (string.IsNullOrEmpty(data)) continue;
                prefixes.Add(QrCodePrefix.Parse(data));
            }

            if (prefixes.Count == 0)
            {
                throw new InvalidOperationException(
                    "Не найдены qr-коды, прошедшие разборку");
            }

            // Every parsed code must carry the same version; mixing codes from different versions
            // is rejected.
            if (prefixes.Select(a => a.Version).Distinct().ToList().Count > 1)
            {
                throw new InvalidOperationException(
                    "Qr-коды собраны в разных версиях программы");
            }

            System.Version version = prefixes.Select(a => a.Version).First();
            bool toParseComplex;
            if (version.Major == 0 && version.Minor == 0 &&
                version.Build == 0 && version.Revision == 37)
            {
                toParseComplex = false;
            }
            else if (version.Build < 1)
            {
                toParseComplex = true;
            }
            else
            {
                toParseComplex = false;
            }

            if (toParseComplex)
            {
                QrUtils qrUtil = new QrUtils();

                // The complex parser receives the original strings, including blanks, not the
                // parsed prefixes.
                return qrUtil.ParseFirstPageQrCodesComplex(datas);
            }
            QrCodeComplexContainer retVal = new QrCodeComplexContainer();
            // SingleOrDefault throws if more than one scanned code has number 0 and count 1.
            QrCodePrefix fpResPrefix = prefixes.SingleOrDefault(a => a.Number == 0 &&
                                                                 a.Count == 1);
            if (fpResPrefix != null)
            {
                // The code with number 0 and count 1 is the reserve written by GetQrCodes; its
                // prefix is parsed into ReserveData.
                retVal.ReserveData = ReserveData.Parse(fpResPrefix);
                // The reserve code is removed so only data codes are unzipped and joined.
                var lst = prefixes.Except(new [] {fpResPrefix}).ToArray();
                retVal.QrCodeInfo = QrCodePrefix.UnzipMany(lst);
                retVal.QrCodePrefixList = lst.ToList();
            }
            else
            {
                // Without a reserve code, all parsed prefixes are unzipped and joined as data.
                retVal.QrCodeInfo = QrCodePrefix.UnzipMany(prefixes.ToArray());
                retVal.QrCodePrefixList = prefixes;
            }

            return retVal;
        }
    }
}
