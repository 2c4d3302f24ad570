// Stand-in for the page renderer Fenvovia.Reporting (not in this repository): the barcode image
// encoder that EAN13Utils and QRLib draw through (Fenvovia.EncoderSettings.Use).
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using ZXing;
using ZXing.Common;

namespace Fenvovia.Reporting
{
    public class ImageSharpEncoderSettings : IEncoderSettings
    {
        /// <summary>
        /// Рисует штрихкод пиксельным писателем ZXing и возвращает его изображение в формате BMP.
        /// </summary>
        public byte[] CreateBmpFromString(BarcodeFormat format, EncodingOptions options, string data)
        {
            var pixelData = new BarcodeWriterPixelData { Format = format, Options = options }.Write(data);
            using (var image = Image.LoadPixelData<Bgra32>(pixelData.Pixels, pixelData.Width, pixelData.Height))
            using (var stream = new MemoryStream())
            {
                image.SaveAsBmp(stream);
                return stream.ToArray();
            }
        }
    }
}
