/*
 * Draws QR and EAN-13 codes with the library, reads the images back with ZXing and checks that
 * parsing gives back the data that went in. It also checks that every archiver returns its input
 * and that codes of an old version are refused. The static constructor registers code pages and
 * installs the ImageSharp encoder through EncoderSettings.Use before any code is drawn. Info and
 * Reserve build the input, and Read turns each drawn image into the text that the Parse methods
 * take.
 */
using System.Text;
using Contracts;
using EAN13Lib;
using EAN13Lib.Data;
using Encoder;
using Fenvovia;
using Fenvovia.Reporting;
using QRLib;
using QRLib.Data;
using QRLib.Exceptions;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using ZXing;
using Xunit;

namespace QRLib.Tests
{
    public class CodesTests
    {
        /// <summary>
        /// An income section with Cyrillic names and an xsi:type. It is long enough that the
        /// OtherPage cases expect it packed with Br.
        /// </summary>
        private const string Xml = "<СекцияДоходы xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Доход xsi:type=\"ДоходИнойПрочее\"><ВеличинаДохода>1234567.89</ВеличинаДохода><ВидДохода>Доход по основному месту работы</ВидДохода></Доход></СекцияДоходы>";
        private static readonly DateTime IssueDate = new DateTime(2020, 1, 2, 15, 30, 0);

        static CodesTests()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            EncoderSettings.Use(new ImageSharpEncoderSettings());
        }

        /// <summary>
        /// Info fixes every argument but the xml and the second of the time mark. The asserts later
        /// read back passport "4500123456" and other document number "AB 123".
        /// </summary>
        private static QrCodeInfo Info(int second, string xml = Xml) => new QrCodeInfo(xml, 1, 1, 1, 2, "4500123456", "AB 123", false, new DateTime(2025, 3, 4, 15, 6, second));

        private static ReserveData Reserve() => new ReserveData { Fio = "Иванов Иван Иванович", PassportIssueDate = IssueDate };

        /// <summary>
        /// Reads a code image back with ZXing; the codes are drawn without a quiet zone, so a white frame is added.
        /// </summary>
        private static string Read(byte[] image)
        {
            // The code is drawn onto a white canvas 40 pixels larger, at (20, 20), which leaves a
            // 20 pixel white margin on each side.
            using var code = Image.Load<Rgba32>(image);
            using var framed = new Image<Rgba32>(code.Width + 40, code.Height + 40, Color.White);
            framed.Mutate(c => c.DrawImage(code, new Point(20, 20), 1f));
            // The buffer holds four bytes per pixel to match RGBA32. For example, a 100×100 code
            // framed to 140×140 needs 78 400 bytes.
            var pixels = new byte[framed.Width * framed.Height * 4];
            framed.CopyPixelDataTo(pixels);
            // If ZXing finds no code, Decode returns null and the .Text access throws, which fails
            // the test.
            return new BarcodeReaderGeneric { Options = { TryHarder = true } }
                .Decode(new RGBLuminanceSource(pixels, framed.Width, framed.Height, RGBLuminanceSource.BitmapFormat.RGBA32)).Text;
        }

        /// <summary>
        /// The codes come from a page built with or without reserve data but are always parsed by a
        /// fresh FirstPageQrCodes, so the reserve part must be read from the codes themselves.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FirstPageCodes_ReadBack_GiveSameData(bool withReserve)
        {
            var page = withReserve ? new FirstPageQrCodes(Reserve()) : new FirstPageQrCodes();
            var parsed = new FirstPageQrCodes().Parse(page.GetQrCodes(Info(1)).Select(Read).ToArray());

            Assert.Equal(Xml, parsed.QrCodeInfo.Data);
            Assert.Equal(Info(1).TimeMark, parsed.QrCodeInfo.TimeMark);
            Assert.Equal("AB 123", parsed.QrCodeInfo.OtherDocumentNumber);
            // Each code's prefix carries a format version; the first one must read back as
            // 0.0.2.69.
            Assert.Equal(new System.Version(0, 0, 2, 69), parsed.QrCodePrefixList[0].Version);
            Assert.Equal(withReserve ? IssueDate : null, parsed.ReserveData?.PassportIssueDate);
        }

        /// <summary>
        /// Besides the round trip, checks which archiver every code's prefix names: Br for the
        /// longer XML and No for "&lt;Доход /&gt;".
        /// </summary>
        [Theory]
        [InlineData(false, Xml, ZipType.Br)]
        [InlineData(true, Xml, ZipType.Br)]
        [InlineData(false, "<Доход />", ZipType.No)]   // no archiver makes it shorter: it goes uncompressed, and says so
        public void OtherPageCodes_ReadBack_GiveSameData(bool withReserve, string xml, ZipType packedBy)
        {
            var page = withReserve ? new OtherPageQrCodes(Reserve()) : new OtherPageQrCodes();
            var parsed = new OtherPageQrCodes().Parse(page.GetQrCodes(Info(2, xml)).Select(Read).ToArray());

            Assert.Equal(xml, parsed.QrCodeInfo.Data);
            Assert.All(parsed.QrCodePrefixList, p => Assert.Equal(packedBy, p.ZipType));
            Assert.Equal("4500123456", parsed.QrCodeInfo.PassportNumber);
            Assert.Equal(withReserve ? IssueDate : null, parsed.ReserveData?.PassportIssueDate);
            Assert.Equal(withReserve ? "Иванов Иван Иванович" : null, parsed.ReserveData?.Fio);
        }

        [Fact]
        public void Ean13Codes_ReadBack_ParseToDeclarantFields()
        {
            var spravka = new Spravka4Ean13("Иванов", "Иван", "Иванович", new DateTime(1970, 2, 3), 12,
                new SpravkaTypeComplex(DocDestination.WifeOrHusband, DocType.Usually, DocScope.Candidate), true,
                new DateTime(2019, 5, 6), "4500123456", 3, 2, new DateTime(2019, 5, 7), true);
            // Get4Codes draws four EAN-13 barcodes from the declaration, with the arguments 190
            // and 60. Their decoded digits go to Parse, which must give back the passport, both
            // dates, the type complex, the section and page numbers and both flags.
            var parsed = new EAN13Utils().Parse(new EAN13Utils().Get4Codes(spravka, 190, 60).Select(c => Read(c.BarCode)).ToArray());

            Assert.Equal("4500123456", parsed.PassportData);
            Assert.Equal(spravka.Birthday, parsed.Birthday);
            Assert.Equal(spravka.DocumentDate, parsed.DocumentDate);
            Assert.Equal(spravka.SpravkaComplex, parsed.SpravkaComplex);
            Assert.Equal((3, 2, true, true), (parsed.SectionNumber, parsed.PageNumberInSection, parsed.IsLastPageInSection, parsed.IsRecentlyPassport));
        }

        /// <summary>
        /// Every ZipType, using the project's encoding, must turn the XML into a string and back
        /// unchanged; base64 is asked for only with Zip.
        /// </summary>
        [Theory]
        [InlineData(ZipType.Zip, true)]
        [InlineData(ZipType.GZip, false)]
        [InlineData(ZipType.Br, false)]
        [InlineData(ZipType.No, false)]
        [InlineData(ZipType.Encoder, false)]
        [InlineData(ZipType.EncoderGZip, false)]
        public void Archiver_GivesBackWhatItWasGiven(ZipType type, bool base64)
        {
            // Dictionary and raw tags and attributes, dictionary, split and plain values, xsi attributes, an empty tag.
            const string xml = "<Справка xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" Id=\"5\" Уточнение=\"false\"><ТитульныйЛист>" +
                               "<Фамилия>Иванов</Фамилия><Признак>true</Признак><Гражданство>Российская Федерация (РФ)</Гражданство>" +
                               "<Доход xsi:type=\"ДоходИной\" Вид=\"Российская Федерация, г. Москва\"></Доход></ТитульныйЛист></Справка>";
            // GetZIP chooses the archiver by type, and the same xml goes through each one.
            var arc = ZipUtil.GetZIP(type, EncodeHelper.GetEncoding(), base64);

            Assert.Equal(xml, arc.UnzipString(arc.ZipString(xml)));
        }

        [Fact]
        public void LegacyVersionCodes_AreRefusedNamingTheVersion()
        {
            var code = new QrCodePrefix(Info(3), ZipType.No, 1, 1, new System.Version(0, 0, 0, 30)).QrCodeString;

            var ex = Assert.Throws<QrCodeParseException>(() => new OtherPageQrCodes().Parse(code));
            Assert.Contains("0.0.0.30", ex.Message);
        }
    }
}
