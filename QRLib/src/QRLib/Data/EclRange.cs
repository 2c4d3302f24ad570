/*
 * Parses tab-separated text into EclRange rows, each a byte matrix size and two integer bounds,
 * and collects them under one error-correction level in EclRanges. The EclRanges constructor reads
 * the text line by line and adds one EclRange per line, keeping input order.
 */
using Encoder;
using System.IO;

namespace QRLib.Data {
    public class EclRange {
        public byte MatrixSize { get; set; }

        public int BytesFrom { get; set; }

        public int BytesTo { get; set; }

        private EclRange() {
        }

        public EclRange(string data) {
            // RemoveEmptyEntries makes consecutive tabs act as one separator; a line with fewer
            // than three fields throws, and a first field above 255 fails byte.Parse.
            string[] items = data.Split(new string[] { "\t" }, System.StringSplitOptions.RemoveEmptyEntries);
            MatrixSize = byte.Parse(items[0]);
            BytesFrom = int.Parse(items[1]);
            BytesTo = int.Parse(items[2]);
        }

        public EclRange Clone() => new EclRange { BytesFrom = this.BytesFrom, BytesTo = this.BytesTo, MatrixSize = this.MatrixSize };
    }

    public class EclRanges {
        public ErrorCorrectionLevelExternal ErrCorrLevel { get; set; }

        public System.Collections.Generic.List<EclRange> RangeList { get; set; }

        public EclRanges(ErrorCorrectionLevelExternal errCorrLevel, string data) {
            ErrCorrLevel = errCorrLevel;
            RangeList = new System.Collections.Generic.List<EclRange>();
            loadRange(RangeList, data);
        }

        private void loadRange(System.Collections.Generic.List<EclRange> lst, string data) {
            using (MemoryStream stream = new MemoryStream(EncodeHelper.GetEncoding().GetBytes(data))) {
                using (StreamReader reader = new StreamReader(stream)) {
                    // Every line is parsed, so a blank line inside the text throws on items[0].
                    while (!reader.EndOfStream) {
                        string line = reader.ReadLine();
                        lst.Add(new EclRange(line));
                    }
                }
            }
        }
    }
}
