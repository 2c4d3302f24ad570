// Stand-in for the page renderer Fenvovia.Reporting (not in this repository). It lays out no form
// text: for the selected declaration it renders plain A4 PNG pages (150 dpi), a title page and one
// page for each section of the form that has entries (attachments are files, not a form section).
// Each page carries the codes the project's own code computes: the four EAN-13 codes of Encoder
// EAN13Utils.Get4Codes along the top and the QR codes of QRLib along the bottom (FirstPageQrCodes of
// XsbUtils.SerializeForFirstPageQR on the title page, OtherPageQrCodes of XsbUtils.SerializeForQR
// of the section on the others).
using EAN13Lib;
using EAN13Lib.Data;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Utils;
using QRLib;
using QRLib.Data;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace Fenvovia.Reporting
{
    public class ImageSharpDeclarationControl
    {
        private const int PageWidth = 1240, PageHeight = 1754, PageMargin = 60;
        private const int Ean13Width = 190, Ean13Height = 60;

        private Пакет _package;
        private int _selectedDeclarationIndex;
        private List<byte[]> _pages;

        public ImageSharpDeclarationControl(bool printAddress, string previewFolder, byte userColor1, byte userColor2, byte userColor3, string releaseVersion)
        {
            PrintAddress = printAddress;
            UserColor1 = userColor1;
            UserColor2 = userColor2;
            UserColor3 = userColor3;
            DeclarationControlCreationDateTime = DateTime.Now;
        }

        /// <summary>
        /// Хранится для вызывающего кода; заменитель водяной знак не рисует.
        /// </summary>
        public bool DrawWatermark { get; set; }

        public bool PrintAddress { get; }

        public byte UserColor1 { get; }

        public byte UserColor2 { get; }

        public byte UserColor3 { get; }

        public DateTime DeclarationControlCreationDateTime { get; }

        public int SelectedDeclarationIndex
        {
            get => _selectedDeclarationIndex;
            set
            {
                _selectedDeclarationIndex = value;
                _pages = null;
            }
        }

        public void LoadFromXsbModel(Пакет package)
        {
            _package = package;
            _pages = null;
        }

        public int PagesCount => Pages.Count;

        /// <summary>
        /// PNG-изображение страницы; номер с 1.
        /// </summary>
        public byte[] GetPage(int pageOneBased) => Pages[pageOneBased - 1];

        /// <summary>
        /// Записывает PNG-изображение страницы в поток; номер с 0.
        /// </summary>
        public void SavePage(int pageZeroBased, Stream stream) => stream.Write(Pages[pageZeroBased]);

        private List<byte[]> Pages => _pages ??= buildPages();

        private List<byte[]> buildPages()
        {
            var declaration = _package.Справки[SelectedDeclarationIndex];
            var titlePage = declaration.ТитульныйЛист;
            // Приложения - файлы, а не раздел бланка (как и в ВсеРазделы); номер 1000 не помещается в коды.
            var sections = declaration.Sections.Where(s => s.SectionNumber != SectionNumbers.Title && s.SectionNumber != SectionNumbers.AllSections
                                                         && s.SectionNumber != SectionNumbers.Appendix
                                                         && s is System.Collections.ICollection items && items.Count > 0).ToList();
            var pageCount = (ushort)(sections.Count + 1);
            try
            {
                var person = titlePage.ЛичныеДанныеЗаявителя.ДокументУдостоверяющийЛичность;
                var passport = new string((person.Серия + person.Номер).Where(char.IsDigit).ToArray());
                var pages = new List<byte[]>();

                var firstPageInfo = new QrCodeInfo(XsbUtils.SerializeForFirstPageQR(declaration), (byte)SectionNumbers.Title, 1, 1, pageCount,
                                                   passport, null, titlePage.Уточнение, declaration.МеткаВремени);
                pages.Add(drawPage(new FirstPageQrCodes().GetQrCodes(firstPageInfo), getEan13Codes(titlePage, person, passport, (byte)SectionNumbers.Title)));

                foreach (var section in sections)
                {
                    string data = XsbUtils.SerializeForQR((dynamic)section, section.GetType().Name);
                    var info = new QrCodeInfo(data, (byte)section.SectionNumber, 1, 1, pageCount, passport, null, titlePage.Уточнение, declaration.МеткаВремени);
                    pages.Add(drawPage(new OtherPageQrCodes().GetQrCodes(info), getEan13Codes(titlePage, person, passport, (byte)section.SectionNumber)));
                }
                return pages;
            }
            catch (Exception ex) when (ex is ArgumentException || ex is InvalidOperationException)
            {
                throw new DeclarationPrintingException($"Не удалось сформировать коды справки {SelectedDeclarationIndex + 1}: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Каждая страница - первая и последняя страница своего раздела.
        /// </summary>
        private IEnumerable<BarCodeData> getEan13Codes(СекцияТитульныйЛист titlePage, Документ person, string passport, byte sectionNumber)
        {
            var documentDate = titlePage.ДатаПодписи == default ? DeclarationControlCreationDateTime : titlePage.ДатаПодписи;
            var destination = titlePage.ЗаполняетсяНа switch
            {
                ЗаполняетсяНа.НаСупругаИлиСупругу => DocDestination.WifeOrHusband,
                ЗаполняетсяНа.НаНесовершеннолетнегоРебенка => DocDestination.Child,
                _ => DocDestination.MySelft
            };
            // Паспорт выдан в последние 10 лет гражданину старше 45 лет.
            var isRecentlyPassport = person.ДатаВыдачи > documentDate.AddYears(-10) && person.ДатаРождения < documentDate.AddYears(-45);
            var spravka = new Spravka4Ean13(person.Фамилия, person.Имя, string.IsNullOrEmpty(person.Отчество) ? "-" : person.Отчество, person.ДатаРождения, 0,
                                            new SpravkaTypeComplex(destination, titlePage.Уточнение ? DocType.Specify : DocType.Usually, DocScope.None),
                                            isRecentlyPassport, documentDate, passport, sectionNumber, 1, DeclarationControlCreationDateTime, true);
            return new EAN13Utils().Get4Codes(spravka, Ean13Width, Ean13Height);
        }

        /// <summary>
        /// Белая страница A4: коды EAN-13 в ряд сверху, QR-коды в ряд снизу.
        /// </summary>
        private static byte[] drawPage(IEnumerable<byte[]> qrCodes, IEnumerable<BarCodeData> ean13Codes)
        {
            using (var page = new Image<Rgba32>(PageWidth, PageHeight, Color.White))
            {
                int x = PageMargin;
                foreach (var code in ean13Codes)
                {
                    using (var image = Image.Load<Rgba32>(code.BarCode))
                        page.Mutate(c => c.DrawImage(image, new Point(x, PageMargin), 1f));
                    x += Ean13Width + PageMargin;
                }
                x = PageMargin;
                foreach (var code in qrCodes)
                {
                    using (var image = Image.Load<Rgba32>(code))
                    {
                        page.Mutate(c => c.DrawImage(image, new Point(x, PageHeight - PageMargin - image.Height), 1f));
                        x += image.Width + PageMargin;
                    }
                }
                using (var stream = new MemoryStream())
                {
                    page.SaveAsPng(stream);
                    return stream.ToArray();
                }
            }
        }
    }
}
