/*
 * Turns QrCodeInfo data into QR code image bytes. It first compresses the data with whichever
 * archiver gives the shortest text. It then picks the strongest error-correction level whose
 * capacity table can hold the data spread over a run of matrix sizes. Each chunk is rendered with
 * a prefix through one shared encoder. The static constructor builds the shared level map,
 * archiver instances and capacity tables. Rendering is serialised on one static lock. Subclasses
 * supply the matrix sizes and Parse.
 */
namespace QRLib
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Contracts;
    using Data;
    using Fenvovia;
    using QRLib.Properties;
    using Shared.Base;
    using ZXing;
    using ZXing.Common;
    using ZXing.QrCode.Internal;
    using ErrorCorrectionLevel = ZXing.QrCode.Internal.ErrorCorrectionLevel;

    public abstract class BaseQrPage : BasePropertyChanged
    {
        /// <summary>
        /// Holds the prefixed string last rendered by getQrCodeBytes, so QrCodeStringsAdd only
        /// records something after that call.
        /// </summary>
        private string _qrCodeString;
        public const byte MATRIX_SIZE_85 = 85;
        public const byte MATRIX_SIZE_69 = 69;

        /// <summary>
        /// Subclasses override this to give the matrix sizes that CheckIsInSize tries, in the order
        /// chunks are filled.
        /// </summary>
        protected virtual int[] matrixSizes => null;
        protected ReserveData _reserve;
        /// <summary>
        /// Static lock shared by the static constructor and getCodeByteArray, so calls to the
        /// shared EncoderSettings instance never overlap.
        /// </summary>
        protected static object __getQRCodeLocker;

        private static Dictionary<ErrorCorrectionLevelExternal, ErrorCorrectionLevel>
            __errQrCodeLevel;

        /// <summary>
        /// Lists the levels strongest first, in the same order as __eclRanges.
        /// </summary>
        private static List<ErrorCorrectionLevelExternal> _errorCorrectionLevelExternalList;

        protected void QrCodeStringsAdd()
        {
            QrCodeStrings.Add(_qrCodeString);
        }

        public static Dictionary<ZipType, byte> ArcEnum;

        /// <summary>
        /// Holds one archiver per ZipType, including uncompressed. getBestArc tries every entry.
        /// </summary>
        public static Dictionary<ZipType, IZipApi> ArcDict;

        private static List<EclRanges> __eclRanges;

        /// <summary>
        /// Keeps insertion order H, Q, M, L, so searches that return the first fit prefer the
        /// strongest correction level.
        /// </summary>
        protected IEnumerable<EclRanges> _eclRanges => __eclRanges;

        static BaseQrPage()
        {
            __getQRCodeLocker = new object();
            __errQrCodeLevel =
                new Dictionary<ErrorCorrectionLevelExternal, ErrorCorrectionLevel>
                {
                    {
                        ErrorCorrectionLevelExternal.H, ErrorCorrectionLevel.H
                    },
                    {
                        ErrorCorrectionLevelExternal.L, ErrorCorrectionLevel.L
                    },
                    {
                        ErrorCorrectionLevelExternal.M, ErrorCorrectionLevel.M
                    },
                    {
                        ErrorCorrectionLevelExternal.Q, ErrorCorrectionLevel.Q
                    }
                };
            _errorCorrectionLevelExternalList =
                new List<ErrorCorrectionLevelExternal>
                {
                    ErrorCorrectionLevelExternal.H, ErrorCorrectionLevelExternal.Q,
                    ErrorCorrectionLevelExternal.M, ErrorCorrectionLevelExternal.L
                };
            ArcEnum = new Dictionary<ZipType, byte>
            {
                {
                    ZipType.No, 0
                },
                {
                    ZipType.Br, 2
                },
                {
                    ZipType.Gzip, 3
                }
            };
            ArcDict = new Dictionary<ZipType, IZipApi>
            {
                {
                    ZipType.No, global::Encoder.ZipUtil.GetZIP(ZipType.No, global::Encoder.EncodeHelper.GetEncoding(), false)
                },
                {
                    ZipType.Br, global::Encoder.ZipUtil.GetZIP(ZipType.Br, global::Encoder.EncodeHelper.GetEncoding(), false)
                },
                {
                    ZipType.Gzip, global::Encoder.ZipUtil.GetZIP(ZipType.Gzip, global::Encoder.EncodeHelper.GetEncoding(), false)
                }
            };
            __eclRanges = new List<EclRanges>();
            lock (__getQRCodeLocker)
            {
                // The order of these adds is the search order used by checkIsInSize and by
                // CheckIsInSize.
                __eclRanges.Add(
                    new EclRanges(ErrorCorrectionLevelExternal.H,
                        Resources.QrCodeRanges30));
                __eclRanges.Add(
                    new EclRanges(ErrorCorrectionLevelExternal.Q,
                        Resources.QrCodeRanges25));
                __eclRanges.Add(
                    new EclRanges(ErrorCorrectionLevelExternal.M,
                        Resources.QrCodeRanges15));
                __eclRanges.Add(new EclRanges(ErrorCorrectionLevelExternal.L,
                    Resources.QrCodeRanges7));
            }
        }

        /// <summary>
        /// Collects, per instance, each string recorded through QrCodeStringsAdd.
        /// </summary>
        public List<string> QrCodeStrings = new List<string>();


        public BaseQrPage()
        {
        }

        public BaseQrPage(ReserveData reserve)
        {
            _reserve = reserve;
        }

        protected byte[] getCodeByteArray(BarcodeFormat format,
                                          string data,
                                          int outImgWidth,
                                          int outImgHeight,
                                          ErrorCorrectionLevelExternal errCorrLevel,
                                          out byte matrixSize)
        {
            // matrixSize is set to 0 on every call. Margin 0 keeps the image free of a border. The
            // error level is translated through __errQrCodeLevel before encoding.
            lock (__getQRCodeLocker)
            {
                matrixSize = 0;
                EncodingOptions options =
                    new EncodingOptions {
                                            Width = outImgWidth, Height = outImgHeight, Margin = 0
                                        };
                options.Hints[EncodeHintType.CHARACTER_SET] = 
                    CharacterSetECI.getCharacterSetECIByValue(22).EncodingName;
                options.Hints[EncodeHintType.ERROR_CORRECTION] = __errQrCodeLevel[errCorrLevel];
                return EncoderSettings.Instance.CreateBmpFromString(format, options, data);
            }
        }

        /// <summary>
        /// Tries every archiver, including no compression, and keeps the shortest result. Ties keep
        /// the earlier result, and if none is shorter than the input the data stays unchanged and
        /// the type is No.
        /// </summary>
        protected ZipType getBestArc(string data, out string encodedData)
        {
            encodedData = data;
            int len = encodedData.Length;
            string retStr = encodedData;
            ZipType type = ZipType.No;
            foreach (var value in ArcDict)
            {
                // If any archiver rejects the input, the whole choice fails with an exception,
                // even when an earlier archiver already produced a result.
                if (value.Value.IsContainsWrongSymbols(data))
                {
                    throw new InvalidOperationException("Строка содержит символы, " +
                                                        "которые являются управляющими для кодирования строки");
                }

                // Example: for 100 characters, the uncompressed output of 100 is not shorter and
                // is skipped, Br at 60 is kept, and Gzip at 70 loses, so Br is returned.
                encodedData = value.Value.ZipString(data);
                if (encodedData.Length < len)
                {
                    len = encodedData.Length;
                    retStr = encodedData;
                    type = value.Key;
                }
            }

            encodedData = retStr;

            return type;
        }

        protected bool checkIsInSizeInEcl(QrCodeInfo qrCodeData,
                                          EclRanges eclRange,
                                          int[] sizes)
        {
            // Measures the prefix length once, from a prefix built with Gzip and zeros, and
            // charges that length to every chunk.
            int prefixLen = new QrCodePrefix(qrCodeData, ZipType.Gzip, 0, 0).ToString().Length;
            int len = qrCodeData.Data.Length;

            foreach (var size in sizes)
            {
                // Single throws if this level's table has no entry, or more than one, for the
                // size.
                EclRange range = eclRange.RangeList.Single(a => a.MatrixSize == size);
                if (len + prefixLen <= range.BytesTo)
                {
                    return true;
                }

                // Each size that can't hold the rest absorbs its capacity minus one prefix.
                // Example: len 500, prefix 20, sizes [85, 69] with BytesTo 300 and 250. 520 > 300,
                // so len becomes 220. Then 240 ≤ 250, so the result is true. Empty sizes return
                // false.
                len -= range.BytesTo - prefixLen;
            }

            return false;
        }

        protected EclRanges checkIsInSize(QrCodeInfo qrCodeData,
                                          int[] matrixSizes,
                                          ErrorCorrectionLevelExternal[] exceptEcl = null)
        {
            IEnumerable<EclRanges> sourceEclRanges = _eclRanges;

            if (exceptEcl != null)
            {
                // Removes the levels named in exceptEcl. When exceptEcl is null, all four levels
                // stay in the search.
                var tmp = exceptEcl.Join(_eclRanges,
                                         e => e,
                                         ec => ec.ErrCorrLevel,
                                         (e, ec) => ec);
                sourceEclRanges = _eclRanges.Except(tmp);
            }

            // Returns the first level that fits, in H, Q, M, L order, or null when none fits.
            foreach (var eclRange in sourceEclRanges)
            {
                if (checkIsInSizeInEcl(qrCodeData, eclRange, matrixSizes))
                {
                    return eclRange;
                }
            }

            return null;
        }

        protected byte[] getQrCodeBytes(QrCodeInfo q,
                                        ZipType arc,
                                        byte number,
                                        byte count,
                                        EclRanges eclRanges,
                                        byte QrCodeMatrixSize,
                                        int strIndex,
                                        int strLen)
        {
            EclRange range = eclRanges.RangeList.Single(a => a.MatrixSize == QrCodeMatrixSize);
            // Overwrites q.Data with the chunk, so the caller's object changes. strIndex plus
            // strLen must stay within Data or Substring throws.
            q.Data = q.Data.Substring(strIndex, strLen);
            QrCodePrefix qPref = new QrCodePrefix(q, arc, number, count);
            const int factor = 2;
            // range.MatrixSize equals QrCodeMatrixSize because of the Single filter above, so this
            // is 2. The image side becomes twice the matrix size; for 85 it is 170 and for 69 it
            // is 138.
            int imgArrSide = QrCodeMatrixSize * factor / range.MatrixSize;
            byte imgArrSideByte = (byte)(range.MatrixSize * imgArrSide);
            if (imgArrSideByte > QrCodeMatrixSize * 2) imgArrSideByte = (byte)(QrCodeMatrixSize * 2);
            // Stores the prefixed string so a following QrCodeStringsAdd can record it.
            _qrCodeString = qPref.QrCodeString;
            byte matrixSizePresize;
            // The matrix size reported by getCodeByteArray is discarded here.
            return getCodeByteArray(BarcodeFormat.QR_CODE, qPref.QrCodeString,
                                                              imgArrSideByte, imgArrSideByte,
                                                              eclRanges.ErrCorrLevel, out matrixSizePresize);
        }


        protected bool checkIsInSize(QrCodeInfo qrCodeData,
                                     out string encodedData,
                                     out ZipType arc)
        {
            // The compressed text is written to the clone, not to qrCodeData, and is also handed
            // back through encodedData with the chosen archiver.
            QrCodeInfo dataClone = qrCodeData.Clone();
            arc = getBestArc(dataClone.Data, out encodedData);
            dataClone.Data = encodedData;
            foreach (EclRanges eclRange in _eclRanges)
            {
                if (checkIsInSizeInEcl(dataClone, eclRange, matrixSizes))
                {
                    return true;
                }
            }

            return false;
        }

        public virtual bool CheckIsInSize(QrCodeInfo qrCodeData)
        {
            // Discards the compressed text and archiver and reports only whether any level fits.
            return checkIsInSize(qrCodeData, out string encodedData, out ZipType arc);
        }

        public virtual QrCodeComplexContainer Parse(params string[] datas)
        {
            // The base version always throws, so callers rely on a subclass override.
            throw new NotImplementedException();
        }
    }
}
