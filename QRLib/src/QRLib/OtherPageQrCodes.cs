/*
 * Packs an XML payload held in a QrCodeInfo into a pair of QR codes of matrix size 85, and
 * rebuilds the payload from scanned pairs. GetQrCodes uses getQrCodesV3. That method compresses
 * the data and checks whether it fits one symbol or two. When reserve data is present and the
 * error correction level is above L, it keeps adding reserve nodes while the level stays above L,
 * then passes the last accepted variant to pack2QrCodes. Two static values,
 * QrCodeInfo.CurrentTimeMark and ReserveData.LastStoredPropertyIndex, are shared across calls and
 * decide where the rotation of reserve nodes resumes. Parse reverses the process: it parses
 * prefixes, requires one version, sends old prefixes to QrUtils, and otherwise unzips the data and
 * splits off the reserve element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using QRLib.Data;
using Contracts;
using Encoder.Extension;
using ZXing;
using ZXing.QrCode;

namespace QRLib;

public class OtherPageQrCodes : BaseQrPage
{
    /// <summary>
    /// Backing field filled once by the matrixSizes getter.
    /// </summary>
    private int[] _matrixSizes;

    public OtherPageQrCodes() { }

    /// <summary>
    /// Creates the array { 85, 85 } on first read and returns that same array afterwards, so
    /// anything written into it is seen by later reads.
    /// </summary>
    protected override int[] matrixSizes
    {
        get
        {
            if (_matrixSizes == null)
            {
                _matrixSizes = new int[] { 85, 85 };
            }
            return _matrixSizes;
        }
    }
    /// <summary>
    /// Создаёт экземпляр класса.
    /// </summary>
    public OtherPageQrCodes(ReserveData? reserve) : base(reserve)
    {
    }

    /// <summary>
    /// Упаковывает данные в два QR-кода в соответствии с ГОСТ.
    /// </summary>
    /// <param name="qrCodeData"></param>
    /// <returns></returns>
    /// <exception cref="InvalidOperationException"></exception>
    [Obsolete]
    public IEnumerable<byte[]> GetQrCodesOld(QrCodeInfo qrCodeData)
    {
        var lst = new List<byte[]>();
        byte[] qr1;

        // This overload reports whether the data can fit at all and returns the compressed text in
        // newData with its compression type in arc; on failure nothing else runs.
        if (!checkIsInSize(qrCodeData, out var newData, out var arc))
            throw new InvalidOperationException("Данные превышают размер, допустимый для упаковки в 2 QR-кода");

        EclRanges eclRanges = null;
        QrCodeInfo qrCodeInfo0 = qrCodeData.Clone();
        qrCodeInfo0.Data = newData;

        // Stays null unless a reserve variant was accepted; in that case it replaces arc after the
        // loop.
        ZipType? qrCodeInfoArc = null;
        if (_reserve != null)
        {
            // Each priority starts from a fresh clone of the original XML with one reserve element
            // added. Each variant that still fits two 85 symbols is kept, the loop stops at the
            // first that does not, and the last kept variant wins.
            for (var i = 0; i <= ReserveData.MAX_PRIORITY; i++)
            {
                var currentQrCodeInfo = qrCodeData.Clone();
                var currentData = XElement.Parse(currentQrCodeInfo.Data);
                bool hasReserve = currentData.Element(ReserveData.ResultNodeName) != null;

                var reserveElem = _reserve.GetXElement(i);
                currentData.Add(reserveElem);
                currentQrCodeInfo.Data = currentData.ToString();

                // Получаем лучший режим сжатия
                var tmpArc = getBestArc(currentQrCodeInfo.Data, out newData);
                currentQrCodeInfo.Data = newData;

                eclRanges = checkIsInSize(currentQrCodeInfo, new int[] { 85, 85 });
                if (eclRanges == null)
                    break;

                // The check for an existing reserve element comes after the fit test, so it throws
                // only when the enlarged data still fits.
                if (hasReserve)
                    throw new InvalidOperationException($"В исходном XML уже существует элемент <{ReserveData.ResultNodeName}></{ReserveData.ResultNodeName}>. Повторное добавление этого элемента невозможно.");

                qrCodeInfo0 = currentQrCodeInfo;
                qrCodeInfoArc = tmpArc;
            }
        }

        // If the loop ended on a failed fit or never ran, the range is recomputed for the last
        // accepted or the original data.
        if (eclRanges == null)
        {
            eclRanges = checkIsInSize(qrCodeInfo0, new int[] { 85, 85 });
        }
        if (eclRanges == null)
        {
            throw new InvalidOperationException("Не удалось определить коррекцию ошибок для упаковки данных");
        }
        if (qrCodeInfoArc != null)
        {
            arc = qrCodeInfoArc.Value;
        }

        // A fit into a single 85 symbol means one payload is written twice; otherwise the data is
        // split in two.
        EclRanges eclRangesOne = checkIsInSize(qrCodeInfo0, new int[] { 85 });
        if (eclRangesOne != null)
        {
            // В один QrCode поместились данные, поэтому формируем два QrCode с одним содержимым
            qr1 = getQrCodeBytes(qrCodeInfo0.Clone(), arc, 1, 1, eclRangesOne, 85, 0, qrCodeInfo0.Data.Length);
            lst.Add(qr1);
            lst.Add(qr1);

            QrCodeStringsAdd();
            QrCodeStringsAdd();
        }
        else
        {
            int start = 0;
            // Integer halving: for 101 characters the first code gets characters 0 to 49 and the
            // second gets the remaining 51, starting at 50.
            int length = qrCodeInfo0.Data.Length / 2;
            qr1 = getQrCodeBytes(qrCodeInfo0.Clone(), arc, 1, 2, eclRanges, 85, start, length);
            lst.Add(qr1);
            QrCodeStringsAdd();

            start += length;
            length = qrCodeInfo0.Data.Length - start;
            qr1 = getQrCodeBytes(qrCodeInfo0.Clone(), arc, 2, 2, eclRanges, 85, start, length);
            lst.Add(qr1);
            QrCodeStringsAdd();
        }

        return lst;
    }

    /// <summary>
    /// Упаковывает данные в два QR-кода в соответствии с ГОСТ.
    /// </summary>
    /// <param name="qrCodeData"></param>
    /// <returns></returns>
    /// <exception cref="InvalidOperationException"></exception>
    public IEnumerable<byte[]> GetQrCodes(QrCodeInfo qrCodeData)
    {
        // The only public packing entry point.
        return getQrCodesV3(qrCodeData);
    }

    /// <summary>
    /// Формирует два QR-кода с резервированием. 
    /// Проблема - резервирование уменьшает разборчивость.
    /// </summary>
    /// <param name="qrCodeData"></param>
    /// <returns></returns>
    /// <exception cref="InvalidOperationException"></exception>
    [Obsolete]
    private IEnumerable<byte[]> getQrCodesV2(QrCodeInfo qrCodeData)
    {
        var qrCodes = new List<byte[]>();
        bool isEclChange = false;

        if (!checkIsInSize(qrCodeData, out string data, out ZipType arc))
            throw new InvalidOperationException("Данные превышают размер, допустимый для упаковки в 2 QR-кода");

        // A new time mark restarts the reserve rotation at index 0; repeated calls with the same
        // mark continue after the last stored index.
        if (QrCodeInfo.CurrentTimeMark != qrCodeData.TimeMark)
        {
            QrCodeInfo.CurrentTimeMark = qrCodeData.TimeMark;
            ReserveData.LastStoredPropertyIndex = -1;
        }

        QrCodeInfo qrCodeInfo = qrCodeData.Clone();
        qrCodeInfo.Data = data;
        ZipType tmpArc = arc;

        var eclRangesOne = checkIsInSize(qrCodeInfo, new int[] { 85, 85 });
        // One-element exclusion array holding the enum's default value. If no reserve variant is
        // accepted, it is set to null, so pack2QrCodes checks without exclusions.
        var arr = new ErrorCorrectionLevelExternal[1];

        if (_reserve != null)
        {
            if (eclRangesOne.ErrCorrLevel != ErrorCorrectionLevelExternal.L)
            {
                var numbers = new List<int>();

                bool check = true;
                while (check)
                {
                    var currentQrCodeInfo = qrCodeData.Clone();
                    var currentData = XElement.Parse(currentQrCodeInfo.Data);
                    if (currentData.Element(ReserveData.ResultNodeName) != null)
                        throw new InvalidOperationException($"В исходном XML уже существует элемент <{ReserveData.ResultNodeName}></{ReserveData.ResultNodeName}>. Повторное добавление этого элемента невозможно.");

                    // Rotates through the indices, wrapping past MAX_PRIORITY back to 0; a
                    // repeated index means the whole cycle was tried, and the loop stops.
                    int num = ReserveData.LastStoredPropertyIndex + 1;
                    if (num > ReserveData.MAX_PRIORITY)
                        num = 0;

                    if (!numbers.Contains(num))
                        numbers.Add(num);
                    else
                        check = false;

                    if (check)
                    {
                        var otherReserveElem = _reserve.GetXElementWithFixedNodes(numbers.ToArray());
                        currentData.Add(otherReserveElem);
                        currentQrCodeInfo.Data = currentData.ToString();

                        // Получаем лучший режим сжатия
                        tmpArc = getBestArc(currentQrCodeInfo.Data, out data);
                        currentQrCodeInfo.Data = data;

                        // Unlike getQrCodesV3, a variant is accepted here even if its level drops
                        // to L.
                        var eclRange = checkIsInSize(currentQrCodeInfo, new int[] { 85, 85 }, arr);
                        if (eclRange != null)
                        {
                            isEclChange = true;
                            eclRangesOne = eclRange;
                            arc = tmpArc;
                            ReserveData.LastStoredPropertyIndex = num;
                            qrCodeInfo = currentQrCodeInfo;
                        }
                        else
                        {
                            check = false;
                        }
                    }
                }

            }

            tmpArc = arc;

            if (!isEclChange)
            {
                arr = null;
            }

            pack2QrCodes(qrCodeInfo, qrCodes, tmpArc, eclRangesOne, arr);
        }
        else
        {
            pack2QrCodes(qrCodeInfo, qrCodes, arc, eclRangesOne);
        }

        return qrCodes;
    }

    /// <summary>
    /// Формирует два QR-кода с помощью резервирования
    /// </summary>
    /// <param name="qrCodeData"></param>
    /// <returns></returns>
    /// <exception cref="InvalidOperationException"></exception>
    private IEnumerable<byte[]> getQrCodesV3(QrCodeInfo qrCodeData)
    {
        var qrCodes = new List<byte[]>();

        // Rejects input that cannot fit even after choosing a compression type; data and arc then
        // describe the data without reserve.
        if (!checkIsInSize(qrCodeData, out string data, out ZipType arc))
            throw new InvalidOperationException("Данные превышают размер, допустимый для упаковки в 2 QR-кода");

        // Ties the static rotation index to the document's time mark, so packing a new document
        // starts again from reserve index 0.
        if (QrCodeInfo.CurrentTimeMark != qrCodeData.TimeMark)
        {
            QrCodeInfo.CurrentTimeMark = qrCodeData.TimeMark;
            ReserveData.LastStoredPropertyIndex = -1;
        }

        QrCodeInfo qrCodeInfoFinal = qrCodeData.Clone();
        qrCodeInfoFinal.Data = data;

        EclRanges eclRangesOne = null;
        // Exclusion list passed to checkIsInSize only while testing reserve variants; it holds one
        // default enum value.
        var eclExceptions = new ErrorCorrectionLevelExternal[1];

        #region Проверка первого QrCode

        // First case: the compressed data already fits one 85 symbol.
        eclRangesOne = checkIsInSize(qrCodeInfoFinal, new int[] { 85 });
        if (eclRangesOne != null)
        {
            if (_reserve != null)
            {
                // The level is already L, so no reserve nodes are added.
                if (eclRangesOne.ErrCorrLevel == ErrorCorrectionLevelExternal.L)
                {
                    pack2QrCodes(qrCodeInfoFinal, qrCodes, arc, eclRangesOne);
                }
                else
                {
                    bool check = true;
                    var numbers = new List<int>();
                    while (check)
                    {
                        var currentQrCodeInfo = qrCodeData.Clone();
                        var currentData = XElement.Parse(currentQrCodeInfo.Data);
                        if (currentData.Element(ReserveData.ResultNodeName) != null)
                            throw new InvalidOperationException($"В исходном XML уже существует элемент <{ReserveData.ResultNodeName}></{ReserveData.ResultNodeName}>. Повторное добавление этого элемента невозможно.");

                        // Example: if MAX_PRIORITY were 2 and the stored index started at -1,
                        // successful passes would try 0, 1 and 2, then wrap to 0. Because 0 is
                        // already in numbers, the loop would stop.
                        int num = ReserveData.LastStoredPropertyIndex + 1;
                        if (num > ReserveData.MAX_PRIORITY)
                            num = 0;

                        if (!numbers.Contains(num))
                            numbers.Add(num);
                        else
                            check = false;

                        if (check)
                        {
                            // numbers is cumulative, so each pass adds every index accepted so far
                            // plus the new one to a fresh clone of the original XML.
                            var otherReserveElem = _reserve.GetXElementWithFixedNodes(numbers.ToArray());
                            currentData.Add(otherReserveElem);
                            currentQrCodeInfo.Data = currentData.ToString();

                            // Получаем лучший режим сжатия
                            var tmpArc = getBestArc(currentQrCodeInfo.Data, out data);
                            currentQrCodeInfo.Data = data;

                            var eclRange = checkIsInSize(currentQrCodeInfo, new int[] { 85 }, eclExceptions);
                            // A variant is accepted only if it still fits and keeps a level above
                            // L. Otherwise the loop ends and the previous accepted state, or the
                            // original data, is kept.
                            if (eclRange != null && eclRange.ErrCorrLevel != ErrorCorrectionLevelExternal.L)
                            {
                                eclRangesOne = eclRange;
                                arc = tmpArc;
                                // Stored statically, so the next call with the same time mark
                                // starts at the following index.
                                ReserveData.LastStoredPropertyIndex = num;
                                qrCodeInfoFinal = currentQrCodeInfo;
                            }
                            else
                            {
                                check = false;
                            }
                        }
                    }

                    // Packs whichever variant was accepted last, or the plain data if none was
                    // accepted.
                    pack2QrCodes(qrCodeInfoFinal, qrCodes, arc, eclRangesOne);
                }
            }
            else
            {
                pack2QrCodes(qrCodeInfoFinal, qrCodes, arc, eclRangesOne);
            }
        }

        #endregion

        #region Проверка двух QrCode

        else
        {
            // Second case: the data needs two symbols. The reserve loop repeats, but the fit
            // checks are made against two 85 symbols.
            var eclRanges = checkIsInSize(qrCodeInfoFinal, new int[] { 85, 85 });
            if (eclRanges != null)
            {
                if (_reserve != null)
                {
                    if (eclRanges.ErrCorrLevel == ErrorCorrectionLevelExternal.L)
                    {
                        pack2QrCodes(qrCodeInfoFinal, qrCodes, arc, eclRanges);
                    }
                    else
                    {
                        bool check = true;
                        var numbers = new List<int>();
                        while (check)
                        {
                            var currentQrCodeInfo = qrCodeData.Clone();
                            var currentData = XElement.Parse(currentQrCodeInfo.Data);
                            if (currentData.Element(ReserveData.ResultNodeName) != null)
                                throw new InvalidOperationException($"В исходном XML уже существует элемент <{ReserveData.ResultNodeName}></{ReserveData.ResultNodeName}>. Повторное добавление этого элемента невозможно.");

                            int num = ReserveData.LastStoredPropertyIndex + 1;
                            if (num > ReserveData.MAX_PRIORITY)
                                num = 0;

                            if (!numbers.Contains(num))
                                numbers.Add(num);
                            else
                                check = false;

                            if (check)
                            {
                                var otherReserveElem = _reserve.GetXElementWithFixedNodes(numbers.ToArray());
                                currentData.Add(otherReserveElem);
                                currentQrCodeInfo.Data = currentData.ToString();

                                // Получаем лучший режим сжатия
                                var tmpArc = getBestArc(currentQrCodeInfo.Data, out data);
                                currentQrCodeInfo.Data = data;

                                var eclRange = checkIsInSize(currentQrCodeInfo, new int[] { 85, 85 }, eclExceptions);
                                if (eclRange != null && eclRange.ErrCorrLevel != ErrorCorrectionLevelExternal.L)
                                {
                                    eclRanges = eclRange;
                                    arc = tmpArc;
                                    ReserveData.LastStoredPropertyIndex = num;
                                    qrCodeInfoFinal = currentQrCodeInfo;
                                }
                                else
                                {
                                    check = false;
                                }
                            }
                        }

                        pack2QrCodes(qrCodeInfoFinal, qrCodes, arc, eclRanges);
                    }
                }
                else
                    pack2QrCodes(qrCodeInfoFinal, qrCodes, arc, eclRanges);
            }
            else
            {
                // Neither one nor two symbols can take the compressed data at any correction level
                // checkIsInSize allows.
                throw new InvalidOperationException("Данные превышают размер, допустимый для упаковки в 2 QR-кода");
            }
        }

        #endregion

        return qrCodes;
    }

    /// <summary>
    /// Always appends exactly two byte arrays to lst and calls QrCodeStringsAdd twice, whichever
    /// branch runs.
    /// </summary>
    private void pack2QrCodes(QrCodeInfo qrCodeCompleted, List<byte[]> lst, ZipType arc, EclRanges eclRanges, ErrorCorrectionLevelExternal[]? exceptEcl = null)
    {
        byte[] rawBytes;
        // Rechecks the whole data against one symbol using the exclusions. If it fits, the
        // eclRanges argument is ignored and the single-symbol range is used instead.
        EclRanges eccLevelWhole = checkIsInSize(qrCodeCompleted, new int[] { 85 }, exceptEcl);
        if (eccLevelWhole != null)
        {
            // В один QrCode поместились данные, поэтому формируем два QrCode с одним содержимым
            rawBytes = getQrCodeBytes(qrCodeCompleted.Clone(), arc, 1, 1, eccLevelWhole, 85, 0, qrCodeCompleted.Data.Length);
            lst.Add(rawBytes);
            lst.Add(rawBytes);

            QrCodeStringsAdd();
            QrCodeStringsAdd();
        }
        else
        {
            int start = 0;
            // Integer halving gives the second code the extra character when the length is odd.
            int length = qrCodeCompleted.Data.Length / 2;
            rawBytes = getQrCodeBytes(qrCodeCompleted.Clone(), arc, 1, 2, eclRanges, 85, start, length);
            lst.Add(rawBytes);
            QrCodeStringsAdd();

            start += length;
            length = qrCodeCompleted.Data.Length - start;
            rawBytes = getQrCodeBytes(qrCodeCompleted.Clone(), arc, 2, 2, eclRanges, 85, start, length);
            lst.Add(rawBytes);
            QrCodeStringsAdd();
        }
    }

    /// <summary>
    /// Rebuilds a container from up to two scanned strings.
    /// </summary>
    public override QrCodeComplexContainer Parse(params string[] datas)
    {
        var cont = new QrCodeComplexContainer();

        cont.QrCodePrefixList = new List<QrCodePrefix>();

        foreach (var str in datas)
        {
            // Null or empty strings are skipped, so Parse(a, "") yields one prefix.
            if (!string.IsNullOrEmpty(str))
                cont.QrCodePrefixList.Add(QrCodePrefix.Parse(str));
        }

        if (cont.QrCodePrefixList.Count == 0)
            throw new InvalidOperationException("Не найдены qr-коды, прошедшие разборку");

        // Codes from mixed versions cannot be combined.
        if (cont.QrCodePrefixList.Select(a => a.Version).Distinct().ToList().Count > 1)
            throw new InvalidOperationException("Qr-коды собраны в разных версиях программы");

        // All prefixes share this version, so taking the first one is enough.
        var version = cont.QrCodePrefixList.Select(a => a.Version).First();

        // Если префикс был собран до настройки круглой скобки и кавычек
        bool flagWithOldPrefix;
        if (version.Major == 0 && version.Minor == 0 && version.Build == 0 && version.Revision == 37)
        {
            flagWithOldPrefix = false;
        }
        else
        {
            if (version.Build < 1)
                flagWithOldPrefix = true;
            else
                flagWithOldPrefix = false;
        }

        if (flagWithOldPrefix)
        {
            // The old path receives the raw strings by position, including empty ones, not the
            // parsed prefixes.
            var utils = new QrUtils();
            string d1 = null, d2 = null;
            if (datas.Length > 0)
                d1 = datas[0];
            if (datas.Length > 1)
                d2 = datas[1];
            return utils.ParseLowerQrCodesComplex(d1, d2);
        }

        // Joins the parsed prefixes into one QrCodeInfo before the XML is inspected for reserve
        // data.
        var qrCodeInfo = QrCodePrefix.UnzipMany(cont.QrCodePrefixList.ToArray());
        var currentData = XElement.Parse(qrCodeInfo.Data);
        var r = currentData.Element(ReserveData.ResultNodeName);
        if (r != null)
        {
            // The reserve element is read into ReserveData before being removed. Data is then
            // re-serialized with ToStringWithReplace; when there is no reserve element, the
            // unzipped Data is kept as it is.
            cont.ReserveData = new ReserveData(r);
            r.Remove();
            qrCodeInfo.Data = currentData.ToStringWithReplace();
            cont.QrCodeInfo = qrCodeInfo;
        }
        else
            cont.QrCodeInfo = qrCodeInfo;

        return cont;
    }
}
