/*
 * Round-trips packages through XsbUtils in each format it reads: the zip package, the old XML
 * form, the #1.2/#1.3/#1.4 text files and a zip holding a plain Пакет.xml. It also covers reviews
 * stored beside the package, the validation visitor and input that is not a package. Each test
 * builds TestPackage.Full(), writes it into the folder made for this test instance, loads it back
 * and compares serialized text. Text gives exact equality; Content is used where a format drops
 * ids. The static constructor must run before any zip is opened, because entry names are read in
 * code page 866.
 */
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;
using Norrivio.Xsb.Utils;
using Xunit;

namespace NorrivioXsb.Tests;

/// <summary>
/// Форматы файла пакета: zip с зашифрованным Пакет.xml и рецензиями, старый xml-формат, текстовые #1.2/#1.3/#1.4.
/// </summary>
public class PackageFormatTests : IDisposable
{
    // Имена записей zip читаются в кодировке 866 (программа регистрирует провайдер при старте).
    static PackageFormatTests() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

    /// <summary>
    /// xUnit makes a new instance of the class for each test, so every test gets a temporary folder
    /// of its own. Dispose deletes that folder with everything in it.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory("xsb").FullName;
    public void Dispose() => Directory.Delete(_dir, true);
    private string File_(string name) => Path.Combine(_dir, name);
    /// <summary>
    /// Two packages count as equal when XsbUtils serializes them to the same string; the other
    /// checks in this class rest on that.
    /// </summary>
    private static string Text(Пакет p) => XsbUtils.Serialize(p);
    // Старый формат не хранит guid и Id служебных узлов разделов: они выдаются заново при загрузке.
    private static string Content(Пакет p) => Regex.Replace(Text(p), @" (Id|guid)=""[^""]*""|<(guid|MaxId)>[^<]*</\2>", "");

    /// <summary>
    /// Checks three things about the zip format. The raw Пакет.xml entry must not show the
    /// declarations, the load must give the same serialized text, and GetXmlReaderFromStream must
    /// reach a Пакет root element.
    /// </summary>
    [Fact]
    public void ZipPackage_SavedWithEverySection_LoadsBackEqual()
    {
        var package = TestPackage.Full();
        var path = File_("p.xsb");

        XsbUtils.SaveZipPackageToFile(path, package.Версия, package.Программа, package);

        // The encoding must be 866 for the Cyrillic entry name Пакет.xml to be found. The entry's
        // raw text must hold no "Справк", the start of the declarations' element name.
        using (var zip = ZipFile.Open(path, ZipArchiveMode.Read, Encoding.GetEncoding(866)))
            Assert.DoesNotContain("Справк", new StreamReader(zip.GetEntry("Пакет.xml")!.Open()).ReadToEnd());
        Assert.Equal(Text(package), Text(XsbUtils.LoadPackageFromFile(path)));
        // The reader is given the zip file itself, yet its content must start with a Пакет
        // element, so the reader opens the package inside the zip rather than reading the zip
        // bytes.
        using (var reader = XsbUtils.GetXmlReaderFromStream(File.OpenRead(path)))
            Assert.Equal("Пакет", reader.MoveToContent() == System.Xml.XmlNodeType.Element ? reader.LocalName : null);

        // Each save serializes again; the serializer is made once, its generated assembly is not made anew.
        int Generated() => AppDomain.CurrentDomain.GetAssemblies().Count(a => a.IsDynamic);
        // Counts dynamic assemblies before ten more serializations. A growth of 0 to 2 passes,
        // while one new assembly per call would add ten and fail.
        var generated = Generated();
        for (var i = 0; i < 10; i++) Text(package);
        Assert.InRange(Generated() - generated, 0, 2);
    }

    /// <summary>
    /// The old XML form is tested alone, with no file: GetXmlOld writes it as a string and
    /// LoadPaskageOld parses that string back.
    /// </summary>
    [Fact]
    public void OldXmlFormat_LoadsBackEqual()
    {
        var package = TestPackage.Full();

        var loaded = XsbUtils.LoadPaskageOld(package.GetXmlOld().ToString());

        Assert.Equal(Content(package), Content(loaded));
    }

    /// <summary>
    /// Writes the same old XML three ways: compressed (#1.3), plain (#1.2) and through a
    /// StreamWriter (#1.4). LoadPackageFromFile must read every one back to the same content.
    /// </summary>
    [Fact]
    public void LegacyTextFiles_Gzip13AndUtf32_Load()
    {
        var package = TestPackage.Full();
        var xml = package.GetXmlOld().ToString();
        XsbUtils.WriteCompressedXsbToFile(xml, File_("13.xsb"));
        XsbUtils.WriteXsbToFile(xml, File_("12.xsb"));
        using (var w = new StreamWriter(File_("14.xsb")))
            XsbUtils.WriteXsb1_4ToStream(w, xml);

        // ReadAllText on each raw file must begin with its marker, so even the compressed file
        // carries the marker as text ahead of its body.
        foreach (var (name, prefix) in new[] { ("13.xsb", "#1.3"), ("12.xsb", "#1.2"), ("14.xsb", "#1.4") })
        {
            Assert.StartsWith(prefix, File.ReadAllText(File_(name)));
            Assert.Equal(Content(package), Content(XsbUtils.LoadPackageFromFile(File_(name))));
        }
    }

    /// <summary>
    /// A package saved with no Версия must load with "1.0" and with СуммаНеПревышаетОбщийДоход set
    /// on the first declaration's accounts.
    /// </summary>
    [Fact]
    public void OldFileWithoutVersion_GetsVersion10AndAccountsFlag()
    {
        var package = TestPackage.Full();
        package.Версия = null;
        // File.WriteAllText leaves bare old XML: no #1.x marker and no zip around it.
        File.WriteAllText(File_("old.xsb"), package.GetXmlOld().ToString());

        var loaded = XsbUtils.LoadPackageFromFile(File_("old.xsb"));

        Assert.Equal("1.0", loaded.Версия);
        Assert.True(loaded.Справки[0].СчетаCollectionObj.СуммаНеПревышаетОбщийДоход);
    }

    /// <summary>
    /// One review is put on the first income and one on the whole package. The test then checks how
    /// they are saved, loaded back and attached to their nodes.
    /// </summary>
    [Fact]
    public void Reviews_SavedWithPackage_AttachToTheirNodes()
    {
        var package = TestPackage.Full();
        package.Справки[0].Доходы[0].reviews = new() { new Рецензия { guid = Guid.NewGuid(), Содержание = "уточнить доход" } };
        package.reviews = new() { new Рецензия { guid = Guid.NewGuid(), Содержание = "пакет" } };
        var path = File_("r.xsb");

        // SavePacketToReviews gathers the reviews from the model, and they are written into the
        // zip beside the package.
        XsbUtils.SaveZipPackageToFile(path, package.Версия, package.Программа, package, Utils.SavePacketToReviews(package));
        var zip = XsbUtils.LoadZipPackageFromFile(path);
        var loaded = XsbUtils.LoadPackageFromZipPackage(zip);
        // Reviews are read from the zip apart from the package, then attached by
        // LoadReviewsToPacket, which returns the counts (total, loaded, duplicate, bad link).
        var counts = XsbUtils.LoadReviewsToPacket(XsbUtils.LoadReviewFromZipPackage(zip), loaded);

        Assert.Equal((2, 2, 0, 0), (counts.Total, counts.Load, counts.Duplicate, counts.BadLink));
        Assert.Equal("уточнить доход", Assert.Single(loaded.Справки[0].Доходы[0].reviews).Содержание);
        // An attached review gets, in СправкаGuid, the guid of the declaration that holds its
        // node.
        Assert.Equal(loaded.Справки[0].guid, loaded.Справки[0].Доходы[0].reviews[0].СправкаGuid);
        Assert.Equal("пакет", Assert.Single(loaded.reviews).Содержание);
        var gathered = new Рецензии { Список = new() };
        // SaveEntityToReviewsOld walks the original package, returns true and collects both
        // reviews into the given list.
        Assert.True(Utils.SaveEntityToReviewsOld(package, gathered));
        Assert.Equal(2, gathered.Список.Count);
        // A review whose ЭлементПакетаId names no node in the package is counted as a bad link.
        var missing = new Рецензии { Список = new() { new Рецензия { guid = Guid.NewGuid(), ЭлементПакетаId = "нет-такого" } } };
        Assert.Equal(1, XsbUtils.LoadReviewsToPacket(missing, loaded).BadLink);
    }

    /// <summary>
    /// Flattens the validation tree into one path per leaf, with source names joined by "/". For
    /// example, a leaf Серия under Паспорт gives a path ending in "Паспорт/Серия".
    /// </summary>
    private static List<string> Leaves(Norrivio.Xsb.Internal.Model.TreeElement e, string path = "") =>
        e.isALeaf ? new() { path + e.source } : e.items.SelectMany(c => Leaves(c, path + e.source + "/")).ToList();

    /// <summary>
    /// Only the cleared field may be reported: Серия is listed under Паспорт, while the filled
    /// Номер is not.
    /// </summary>
    [Fact]
    public void ValidationVisitor_NamesMissingRequiredField()
    {
        var package = TestPackage.Full();
        var passport = (Паспорт)package.Справки[0].ТитульныйЛист.ЛичныеДанныеЗаявителя.ДокументУдостоверяющийЛичность;
        passport.Серия = null;

        // The visitor collects its results while Accept walks the package; the tree is read only
        // after the walk.
        var v = new ValidationVisitor();
        package.Accept(v, null);
        var leaves = Leaves(v.getFieldsValidationTree());

        Assert.Contains(leaves, x => x.EndsWith("Паспорт/Серия"));
        Assert.DoesNotContain(leaves, x => x.EndsWith("Паспорт/Номер"));
    }

    /// <summary>
    /// The Пакет.xml entry is written straight from Text, not through SaveZipPackageToFile, and it
    /// must still load to the same package.
    /// </summary>
    [Fact]
    public void ZipWithPlainPackageEntry_Loads()
    {
        var package = TestPackage.Full();
        var path = File_("plain.xsb");
        using (var zip = ZipFile.Open(path, ZipArchiveMode.Create, Encoding.GetEncoding(866)))
        using (var w = new StreamWriter(zip.CreateEntry("Пакет.xml").Open()))
            w.Write(Text(package));

        Assert.Equal(Text(package), Text(XsbUtils.LoadPackageFromFile(path)));
    }

    /// <summary>
    /// A zip without a Пакет.xml entry loads as null. A file that is neither a zip nor a known text
    /// format throws FormatException.
    /// </summary>
    [Fact]
    public void ZipWithoutPackageEntry_GivesNull_AndNonPackageText_Throws()
    {
        var path = File_("empty.xsb");
        using (var zip = ZipFile.Open(path, ZipArchiveMode.Create, Encoding.GetEncoding(866)))
            zip.CreateEntry("Прочее.txt");
        File.WriteAllText(File_("text.xsb"), "просто текст");

        Assert.Null(XsbUtils.LoadPackageFromFile(path));
        Assert.Throws<FormatException>(() => XsbUtils.LoadPackageFromFile(File_("text.xsb")));
    }
}
