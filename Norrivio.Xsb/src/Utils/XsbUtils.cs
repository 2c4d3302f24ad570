/*
 * Reads, writes and converts package files in two kinds of storage: text that holds XML either
 * plainly or as base64 after a short "#major.minor" tag, and zip archives whose package entry is
 * AES-encrypted. Loading goes from a file or stream to a ZipPackage holding raw package and review
 * text (the zip signature check picks the branch), then to a Пакет, through XmlSerializer for the
 * zip form or through the older ReadXmlOld path; ids are then validated and the Справки sorted.
 * Reviews are deserialized separately and attached to model elements through a visitor. Saving
 * runs the other way: Serialize the package and reviews into a ZipPackage, encrypt the package
 * text and write both entries into a new archive. The static Api flag changes how package XML is
 * deserialized, and a shared dictionary keeps XmlSerializer instances built with attribute
 * overrides.
 */
using Norrivio.Xsb.Internal.Model;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;
using Norrivio.Xsb.UtilsImport.Sys;
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO.Compression;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Security.Cryptography;

namespace Norrivio.Xsb.Utils
{
    public static class XsbUtils
    {
        /// <summary>
        /// When true, DeserializePackage strips the spravka-bk-datamodel default namespace
        /// declaration and cuts date values to their date part before deserializing. It is
        /// process-wide static state shared by all callers.
        /// </summary>
        public static bool Api { get; set; } = false;
        /// <summary>
        /// Six-character tags (tag plus two spaces) written before base64 text: #1.2 by WriteXsb,
        /// #1.3 by WriteCompressedXsb and #1.4 by WriteXsb1_4ToStream; IsPrefix reads exactly this
        /// many bytes.
        /// </summary>
        private const string Prfix12 = @"#1.2  ";
        private const string Prfix13 = @"#1.3  ";
        private const string Prfix14 = @"#1.4  ";
        /// <summary>
        /// Matches a version tag at the very start of the text followed by whitespace, for example
        /// "#1.3  " or "#12.0 ". Without RegexOptions.Multiline the ^ anchors only at the beginning
        /// of the whole string, so ReadXsbFromString removes at most one tag.
        /// </summary>
        public static readonly Regex RegexPrefix = new Regex(@"^#\d+\.\d+\s+");
        /// <summary>
        /// Password that the private Encrypt and Decrypt extensions pass to EncryptData and
        /// DecryptData. The key for each entry is derived from it together with that entry's IV.
        /// </summary>
        private const string EncrString = "ENCRYPTION_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// Declared on the root element by SerializeForQR under the xsi prefix.
        /// </summary>
        public static readonly string XsiNamespaceName = "http://www.w3.org/2001/XMLSchema-instance";
        public static readonly string XsiNamespacePrefix = "xsi";
        // Serializers built with XmlAttributeOverrides, one for each type and setting (see Serialize).
        private static readonly ConcurrentDictionary<(Type, string), XmlSerializer> Serializers = new();
        /// <summary>
        /// Parses the XML, truncates date-time values in place with the overload below and returns
        /// the re-serialized document. XDocument.ToString leaves out any XML declaration and
        /// re-indents the text. The excluded names keep their full date-time value.
        /// </summary>
        public static string XmlCorrectDateTimeToDate(string xml)
        {
            List<string> exclude = new List<string>() { "ДатаКоррекции", "МеткаВремени", "ДатаРецензии", "ДатаПоследнегоИзменения", "ДатаКомментария" };
            XDocument xDoc = XDocument.Parse(xml);
            XmlCorrectDateTimeToDate(xDoc.Root, exclude);
            xml = xDoc.ToString();
            return xml;
        }

        /// <summary>
        /// Walks the tree depth-first and changes only leaf elements that have no child elements.
        /// Such an element is changed when its local name starts with Дата or ОтчетныйПериод, the
        /// name is not in exclude and its value is not empty. Elements with children are never
        /// changed themselves, even when their name matches.
        /// </summary>
        public static void XmlCorrectDateTimeToDate(XElement element, List<string> exclude)
        {
            //при выгрузке не убираюся часовые пояса

            if (!element.HasElements)
            {
                if ((element.Name.LocalName.IndexOf("Дата") == 0
                    || element.Name.LocalName.IndexOf("ОтчетныйПериод") == 0)
                    && !exclude.Contains(element.Name.LocalName) && !string.IsNullOrEmpty(element.Value))
                {
                    // Keeps the text before the first 'T', so a value shaped like
                    // yyyy-MM-ddTHH:mm:ss+hh:mm becomes yyyy-MM-dd. A value without 'T' is left as
                    // it is.
                    element.Value = element.Value.Split('T', System.StringSplitOptions.None)[0];
                }
            }
            else
            {
                var tagList = element.Elements();
                foreach (var item in tagList)
                {
                    XmlCorrectDateTimeToDate(item, exclude);
                }
            }
        }

        /// <summary>
        /// Returns the #1.3 text form (gzip of UTF-8, then base64) as a string instead of writing a
        /// file; ReadXsbFromString reverses it.
        /// </summary>
        public static string GetCompressedXsbString(string xml)
        {
            using (StringWriter writer = new StringWriter())
            {
                WriteCompressedXsb(writer, xml);

                return writer.ToString();
            }
        }

        /// <summary>
        /// Builds a generic XsbEntity named after the root element and fills it from the root
        /// through LoadContainingData. The internal XDocument overload below does the same without
        /// parsing.
        /// </summary>
        public static XsbEntity GetXsbEntity(string xml)
        {
            XDocument xDoc = XDocument.Parse(xml);
            XsbEntity entity = new XsbEntity
            {
                XsbEntityType = XsbObjectTypes.XsbObject,
                Name = xDoc.Root.Name.LocalName
            };
            entity.LoadContainingData(xDoc.Root);
            return entity;
        }

        internal static XsbEntity GetXsbEntity(XDocument xDoc)
        {
            XsbEntity entity = new XsbEntity
            {
                XsbEntityType = XsbObjectTypes.XsbObject,
                Name = xDoc.Root.Name.LocalName
            };
            entity.LoadContainingData(xDoc.Root);
            return entity;
        }

        /// <summary>
        /// Returns the #1.2 text form: the XML as UTF-32 bytes, then base64 with line breaks, after
        /// the #1.2 tag.
        /// </summary>
        public static string GetXsbString(string xml)
        {
            using (StringWriter writer = new StringWriter())
            {
                WriteXsb(writer, xml);

                return writer.ToString();
            }
        }

        /// <summary>
        /// Round-trips the XML through the old reader and writer. It is loaded into a Пакет with
        /// ReadXmlOld and its ids are validated; the result is whatever GetXmlOld builds from that
        /// package.
        /// </summary>
        public static string GetXsbWithCalculatedAttributes(string xml)
        {
            return LoadPaskageOld(xml)
                .GetXmlOld()
                .ToString();
        }

        /// <summary>
        /// Used for text that LoadZipPackageFromFile marks as not new format.
        /// LoadPackageFromZipPackage calls it and afterwards validates ids again and sorts the
        /// Справки.
        /// </summary>
        public static Пакет LoadPaskageOld(string xml)
        {
            Пакет package = new Пакет();
            package.ReadXmlOld(xml);
            Utils.ValidatePackageIds(package);

            return package;
        }

        /// <summary>
        /// Reads the file with ReadXsbFromFile, so a tagged base64 file is decoded first, then
        /// loads it like LoadPaskageOld.
        /// </summary>
        public static Пакет LoadPaskageFromFileOld(string path)
        {
            return LoadPaskageOld(ReadXsbFromFile(path));
        }

        /// <summary>
        /// Читает содержимое xsb-файла.
        /// </summary>
        /// <param name="file">Полный путь до xsb-файла</param>
        public static string ReadXsbFromFile(string file)
        {
            // File.ReadAllText with UTF-8 still honours a byte order mark if one is present.
            // Removing the tag and decoding base64 are left to ReadXsbFromString.
            return ReadXsbFromString(File.ReadAllText(file, Encoding.UTF8));
        }

        /// <summary>
        /// Возвращает расшифрованные данные выгрузки.
        /// </summary>
        /// <param name="rawContent">Содержимое xsb-файла</param>
        public static string ReadXsbFromString(string rawContent)
        {
            // Set by the replace callback to the trimmed tag, e.g. "#1.3"; stays null when the
            // text has no tag.
            string? prefix = null;
            // Removes the tag together with its trailing whitespace, so "#1.2  <base64>" leaves
            // only the base64 text in data and "#1.2" in prefix.
            string data = RegexPrefix.Replace(rawContent, (match) =>
               {
                   prefix = match.Value.Trim();
                   return "";
               });
            // If the first XML node can be read, the content is treated as plain XML and returned
            // unchanged. Otherwise it is decoded as base64 of UTF-32 text, which is what WriteXsb
            // produces, or of gzip text for #1.3.
            try
            {
                using (StringReader strReader = new StringReader(data))
                using (XmlReader reader = XmlReader.Create(strReader))
                {
                    // Only the first node is read, so text whose first node is valid comes back as
                    // plain XML even if later parts are malformed. Base64 text fails at this read
                    // because it is character data at the root level.
                    reader.Read();
                    return data;
                }
            }
            catch (XmlException)
            {
                // Text written by WriteCompressedXsb (prefix #1.3) is gzip of UTF-8 text.
                byte[] bytes = Convert.FromBase64String(data);
                // Convert.FromBase64String above throws FormatException for text that is neither
                // XML nor base64. Only the #1.3 tag selects gzip; #1.2, #1.4, any other tag and no
                // tag all fall through to UTF-32 decoding.
                if (prefix == Prfix13.Trim())
                {
                    // The StreamReader decodes the decompressed bytes as UTF-8, matching
                    // WriteCompressedXsb.
                    using (var gzipStream = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
                    using (var reader = new StreamReader(gzipStream, Encoding.UTF8))
                        return reader.ReadToEnd();
                }
                // Encoding.UTF32 is little-endian, the same encoding that WriteXsb and
                // WriteXsb1_4ToStream use.
                return Encoding.UTF32.GetString(bytes);
            }
        }

        /// <summary>
        /// StreamWriter on a file name creates or overwrites the file and writes UTF-8 without a
        /// byte order mark; the written text is plain ASCII tag and base64 anyway.
        /// </summary>
        public static void WriteCompressedXsbToFile(string xml, string fileName)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                WriteCompressedXsb(writer, xml);
            }
        }

        /// <summary>
        /// Same as WriteCompressedXsbToFile, but in the uncompressed UTF-32 #1.2 form.
        /// </summary>
        public static void WriteXsbToFile(string xml, string fileName)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                WriteXsb(writer, xml);
            }
        }

        /// <summary>
        /// Produces "#1.3  " followed by base64 of the gzip-compressed UTF-8 bytes, wrapped at 76
        /// characters by InsertLineBreaks.
        /// </summary>
        private static void WriteCompressedXsb(TextWriter writer, string xml)
        {
            byte[] buffer = Encoding.UTF8.GetBytes(xml);

            using (var memStream = new MemoryStream())
            {
                // leaveOpen is true and the gzip stream is disposed before ToArray. Disposing
                // writes the final compressed block into memStream while memStream stays usable;
                // reading memStream inside this block would give incomplete gzip data.
                using (var gzipStream = new GZipStream(memStream, CompressionMode.Compress, true))
                {
                    gzipStream.Write(buffer, 0, buffer.Length);
                }

                //Всю запись делать в одну операцию!
                string base64String = Convert.ToBase64String(memStream.ToArray(), Base64FormattingOptions.InsertLineBreaks);
                writer.Write(Prfix13);
                writer.Write(base64String);
            }
        }

        /// <summary>
        /// UTF-32 takes four bytes per character. 1000 ASCII characters become 4000 bytes, then
        /// 5336 base64 characters plus line breaks, about five times what the XML holds in UTF-8.
        /// </summary>
        private static void WriteXsb(TextWriter writer, string xml)
        {
            byte[] bytes = Encoding.UTF32.GetBytes(xml);
            string base64String = Convert.ToBase64String(bytes, Base64FormattingOptions.InsertLineBreaks);
            writer.Write(Prfix12);
            writer.Write(base64String);
        }

        /// <summary>
        /// Serializes obj as indented XML. With excludeVersionIdAndModDate set, Справка.IdВерсии,
        /// Справка.ДатаКоррекции and СекцияТитульныйЛист.НазваниеПринтера are left out. The cache
        /// key is the type plus "True" or "False". The overrides object is built on every call but
        /// is used only when the cache has no serializer for that key yet.
        /// </summary>
        public static string Serialize<T>(T obj, bool excludeVersionIdAndModDate = false)
        {
            var attrs = new XmlAttributeOverrides();

            if (excludeVersionIdAndModDate)
            {
                var attr = new XmlAttributes();
                attr.XmlIgnore = true;
                attrs.Add(typeof(Справка), "IdВерсии", attr);
                attrs.Add(typeof(Справка), "ДатаКоррекции", attr);
                attrs.Add(typeof(СекцияТитульныйЛист), "НазваниеПринтера", attr);
            }

            // A serializer built with XmlAttributeOverrides is not cached by XmlSerializer and
            // generates a new assembly each time it is built, so it is built once and kept.
            var xmlSerializer = Serializers.GetOrAdd((typeof(T), excludeVersionIdAndModDate.ToString()), _ => new XmlSerializer(typeof(T), attrs));
            var stringWriter = new StringWriterWithEncoding(Encoding.UTF8);

            var sett = new XmlWriterSettings();
            sett.Indent = true;

            var xmlWriter = XmlWriter.Create(stringWriter, sett);

            xmlSerializer.Serialize(xmlWriter, obj);
            // Both writers are flushed before ToString so that output still buffered in the
            // XmlWriter reaches the string.
            xmlWriter.Flush();
            stringWriter.Flush();

            return stringWriter.ToString();
        }

        /// <summary>
        /// Serializes obj without an XML declaration under a root element renamed to elementName.
        /// Адрес.Кладр, Адрес.validКЛАДР and EntityModel.Id are left out, and the xsi namespace is
        /// declared on the root. The serializer is cached per type and element name in the same
        /// dictionary that Serialize uses.
        /// </summary>
        public static string SerializeForQR<T>(T obj, string elementName)
        {
            var attrs = new XmlAttributeOverrides();
            var attrsRoot = new XmlAttributes();
            var root = new XmlRootAttribute();
            root.ElementName = elementName;
            // With IsNullable set, a null obj is written as a root element carrying
            // xsi:nil="true".
            root.IsNullable = true;
            attrsRoot.XmlRoot = root;

            var attrIgnore = new XmlAttributes();
            attrIgnore.XmlIgnore = true;
            attrs.Add(typeof(T), attrsRoot);
            attrs.Add(typeof(Адрес), "Кладр", attrIgnore);
            attrs.Add(typeof(Адрес), "validКЛАДР", attrIgnore);
            attrs.Add(typeof(EntityModel), "Id", attrIgnore);

            var xmlSerializer = Serializers.GetOrAdd((typeof(T), elementName), _ => new XmlSerializer(typeof(T), attrs));
            var stringWriter = new StringWriter();

            var sett = new XmlWriterSettings();
            sett.OmitXmlDeclaration = true;
            // OmitDuplicates drops repeated declarations of a namespace already in scope, so the
            // xsi declaration added below appears only on the root.
            sett.NamespaceHandling = NamespaceHandling.OmitDuplicates;

            var xmlWriter = XmlWriter.Create(stringWriter, sett);

            var ns = new XmlSerializerNamespaces();
            ns.Add(XsiNamespacePrefix, XsiNamespaceName);
            xmlSerializer.Serialize(xmlWriter, obj, ns);
            xmlWriter.Flush();
            stringWriter.Flush();

            return stringWriter.ToString();
        }

        /// <summary>
        /// Wraps the Справка in the QR view of its title page and serializes it under the root name
        /// СекцияТитульныйЛист.
        /// </summary>
        public static string SerializeForFirstPageQR(Справка declaration)
        {
            return SerializeForQR(new СекцияТитульныйЛистQR(declaration), "СекцияТитульныйЛист");
        }

        /// <summary>
        /// Deserializes with a plain XmlSerializer; the framework reuses the generated serializer
        /// for these two constructors, so no cache is kept here. A given xmlNamespace becomes the
        /// default namespace the root is expected in.
        /// </summary>
        public static T Deserialize<T>(string xml, string? xmlNamespace = null)
        {
            var stringReader = new StringReader(xml);
            var reader = XmlReader.Create(stringReader);

            XmlSerializer serializer;
            if (xmlNamespace == null)
            {
                serializer = new XmlSerializer(typeof(T));
            }
            else
            {
                serializer = new XmlSerializer(typeof(T), xmlNamespace);
            }

            var pkg = (T)serializer.Deserialize(reader);

            reader.Close();
            stringReader.Close();

            return pkg;
        }

        /// <summary>
        /// Compares the first four bytes with the zip local file header signature. Files shorter
        /// than four bytes give false. BitConverter reads the bytes in machine order, so on
        /// little-endian hardware the bytes 0x50 0x4B 0x03 0x04 give 0x04034b50.
        /// </summary>
        public static bool IsZipFile(string fullPath)
        {
            int numBytesToRead = 4;
            byte[] buffer = new byte[numBytesToRead];
            using (FileStream f = new FileStream(fullPath, FileMode.Open, FileAccess.Read))
            {
                if ((int)(f.Read(buffer, 0, numBytesToRead)) == numBytesToRead)
                {
                    if (BitConverter.ToInt32(buffer, 0) == 0x04034b50) // 0x04034b50 = "PK\x3\x4"
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Opens the archive at fullPath and fills package and review from entries whose file name,
        /// without folder, is Пакет or Рецензия, with or without .xml. Both texts go through
        /// Decrypt, which returns XML-looking text unchanged. When a name repeats, the later entry
        /// wins; a missing entry leaves its field as the new ZipPackage had it.
        /// </summary>
        public static ZipPackage ExtractZipPackageAll(string fullPath)
        {
            ZipPackage zipPackage = new ZipPackage();
            zipPackage.newFormat = true;

            // Entry names are decoded with code page 866 when an entry lacks the UTF-8 flag, the
            // same code page the save methods use.
            using (ZipArchive archive = ZipFile.Open(fullPath, ZipArchiveMode.Read, Encoding.GetEncoding(866)))
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                if (entry.Name == "Пакет" || entry.Name == "Пакет.xml"
                    || entry.Name == "Рецензия" || entry.Name == "Рецензия.xml")
                {
                    string inputData = new System.IO.StreamReader(entry.Open()).ReadToEnd();
                    string content = Decrypt(inputData);
                    if (entry.Name == "Пакет" || entry.Name == "Пакет.xml")
                    {
                        zipPackage.package = content;
                    }
                    else if (entry.Name == "Рецензия" || entry.Name == "Рецензия.xml")
                    {
                        zipPackage.review = content;
                    }
                }
            }

            return zipPackage;
        }

        /// <summary>
        /// Stream variant: it rewinds to 0, so the stream must be seekable, and the archive
        /// disposes the stream because leaveOpen is false. Unlike ExtractZipPackageAll, only the
        /// package text goes through Decrypt; the review entry is kept as read.
        /// </summary>
        public static ZipPackage ExtractZipPackage(Stream inStream)
        {
            ZipPackage zipPackage = new ZipPackage();
            zipPackage.newFormat = true;
            inStream.Position = 0;
            using (ZipArchive archive = new ZipArchive(inStream, ZipArchiveMode.Read, false, Encoding.GetEncoding(866)))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    if (entry.Name == "Пакет" || entry.Name == "Пакет.xml"
                        || entry.Name == "Рецензия" || entry.Name == "Рецензия.xml")
                    {
                        string content = new System.IO.StreamReader(entry.Open()).ReadToEnd();
                        if (entry.Name == "Пакет" || entry.Name == "Пакет.xml")
                        {
                            zipPackage.package = Decrypt(content);
                        }
                        else if (entry.Name == "Рецензия" || entry.Name == "Рецензия.xml")
                        {
                            zipPackage.review = content;
                        }
                    }
                }
            }

            return zipPackage;
        }

        /// <summary>
        /// Writes a new archive at fullPath. Пакет.xml holds the package text encrypted by Encrypt
        /// and encoded as UTF-8; Рецензия.xml holds the review text as plain UTF-8. Empty texts get
        /// no entry.
        /// </summary>
        public static void SaveZipPackageToFile(ZipPackage zipPackage, string fullPath)
        {
            // ZipFile.Open in Create mode creates the file as new and fails if it already exists,
            // hence the delete first.
            if (System.IO.File.Exists(fullPath))
            {
                System.IO.File.Delete(fullPath);
            }

            // Создать новый архив
            using (ZipArchive archive = ZipFile.Open(fullPath, ZipArchiveMode.Create, Encoding.GetEncoding(866)))
            {
                if (!zipPackage.package.IsNullOrEmpty())
                {
                    var packageEntry = archive.CreateEntry("Пакет.xml", CompressionLevel.Optimal);
                    using (Stream stream = packageEntry.Open())
                    using (MemoryStream packageStream = new MemoryStream(Encoding.UTF8.GetBytes(Encrypt(zipPackage.package))))
                    {
                        packageStream.CopyTo(stream);
                    }
                }

                if (!zipPackage.review.IsNullOrEmpty())
                {
                    var reviewEntry = archive.CreateEntry("Рецензия.xml", CompressionLevel.Optimal);
                    using (Stream stream = reviewEntry.Open())
                    using (MemoryStream reviewStream = new MemoryStream(Encoding.UTF8.GetBytes(zipPackage.review)))
                    {
                        reviewStream.CopyTo(stream);
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the package and the optional reviews with CreateZipPackage and writes them
        /// through the overload above.
        /// </summary>
        public static void SaveZipPackageToFile(string fullPath, string version, string program, Пакет packet, Рецензии? reviews = null)
        {
            
            ZipPackage zipPackage = CreateZipPackage(version, program, packet, reviews);

            SaveZipPackageToFile(zipPackage, fullPath);
        }

        /// <summary>
        /// A zip file gives a new-format ZipPackage. Any other file is read as the text form (plain
        /// or tagged base64) and flagged as old format, which makes LoadPackageFromZipPackage use
        /// the old reader.
        /// </summary>
        public static ZipPackage LoadZipPackageFromFile(string fullPath)
        {
            ZipPackage zipPackage;
            if (IsZipFile(fullPath))
            {
                zipPackage = XsbUtils.ExtractZipPackageAll(fullPath);
            }
            else
            {
                string xsb = ReadXsbFromFile(fullPath);
                zipPackage = new ZipPackage
                {
                    package = xsb,
                    extractedFromVersionBeforeZippedFileFormatImplementation = true,
                    newFormat = false
                };
            }

            return zipPackage;
        }

        /// <summary>
        /// IsZipFile leaves the stream at position 0 for both branches. For non-zip input only
        /// newFormat and package are set. The archive or the StreamReader disposes the stream on
        /// each path, so it cannot be reused after this call.
        /// </summary>
        public static ZipPackage LoadZipPackageFromStream(Stream inStream)
        {
            ZipPackage zipPackage;
            if (IsZipFile(inStream))
            {
                zipPackage = XsbUtils.ExtractZipPackage(inStream);
            }
            else
            {
                string xsb = ReadXsbFromStream(inStream);
                zipPackage = new ZipPackage
                {
                    newFormat = false,
                    package = xsb
                };
            }

            return zipPackage;
        }

        /// <summary>
        /// Turns raw package text into a Пакет. New-format text goes through DeserializePackage and
        /// gives null when empty; old-format text goes through LoadPaskageOld. A non-null result
        /// then has its ids validated and its Справки sorted by SortSpravka.
        /// </summary>
        public static Пакет? LoadPackageFromZipPackage(ZipPackage zipPackage)
        {
            Пакет? package = null;
            if (zipPackage.newFormat)
            {
                if (!string.IsNullOrEmpty(zipPackage.package))
                {
                    package = DeserializePackage(zipPackage.package);
                }
            }
            else
            {
                package = LoadPaskageOld(zipPackage.package);

                // An old package without Версия is marked 1.0, and each Справка's summary flag is
                // derived from its accounts. The flag is true only when there is at least one
                // account and every account has СуммаНеПревышаетОбщийДоход set; flags true,false
                // give false, true,true give true, and no accounts gives false.
                if (String.IsNullOrEmpty(package.Версия))
                {
                    package.Версия = "1.0";
                    foreach (var spravka in package.Справки)
                    {
                        spravka.СчетаCollectionObj.СуммаНеПревышаетОбщийДоход = spravka.Счета.Any()
                            ? spravka.Счета.All(счет => счет.СуммаНеПревышаетОбщийДоход)
                            : false;
                    }
                }
            }

            if (package != null)
            {
                Utils.ValidatePackageIds(package);
                SortSpravka(package);
            }

            return package;
        }

        /// <summary>
        /// Loads the ZipPackage from the file and converts only its package text; reviews in the
        /// file are not read here.
        /// </summary>
        public static Пакет? LoadPackageFromFile(string fullPath)
        {
            ZipPackage zipPackage = LoadZipPackageFromFile(fullPath);

            return LoadPackageFromZipPackage(zipPackage);
        }

        /// <summary>
        /// Besides loading, overwrites Версия and Программа with the given values, validates ids
        /// again and attaches the file's reviews to the package elements. The path is returned
        /// unchanged next to the package.
        /// </summary>
        public static (Пакет?, string fullPath) LoadPreparePackageFromFile(string fullPath, string packageVersion, string appVersion)
        {
            ZipPackage zipPackage = LoadZipPackageFromFile(fullPath);
            Пакет? packageFromFile = LoadPackageFromZipPackage(zipPackage);

            packageFromFile.Версия = packageVersion;
            packageFromFile.Программа = appVersion;
            Utils.ValidatePackageIds(packageFromFile);

            LoadReviewsToPacket(LoadReviewFromZipPackage(zipPackage), packageFromFile);

            return (packageFromFile, fullPath);
        }

        /// <summary>
        /// Reads only the review part of the file; the result is null when the file has none.
        /// </summary>
        public static Рецензии? LoadReviewsFromFile(string fullPath)
        {
            ZipPackage zipPackage = LoadZipPackageFromFile(fullPath);
            Рецензии? packageReviews = LoadReviewFromZipPackage(zipPackage);

            return packageReviews;
        }

        /// <summary>
        /// Returns null for null or empty review text; otherwise the text is deserialized as
        /// Рецензии.
        /// </summary>
        public static Рецензии? LoadReviewFromZipPackage(ZipPackage zipPackage)
        {
            Рецензии? packageReviews = null;
            if (!String.IsNullOrEmpty(zipPackage.review))
            {
                packageReviews = Deserialize<Рецензии>(zipPackage.review);
            }

            return packageReviews;
        }

        /// <summary>
        /// Same date truncation and exclusions as XmlCorrectDateTimeToDate(string), but returns the
        /// XDocument so the caller can keep working on the tree.
        /// </summary>
        public static XDocument XmlDocCorrectDateTimeToDate(string xml)
        {
            List<string> exclude = new List<string>() { "ДатаКоррекции", "МеткаВремени", "ДатаРецензии", "ДатаПоследнегоИзменения", "ДатаКомментария" };
            XDocument xDoc = XDocument.Parse(xml);
            XmlCorrectDateTimeToDate(xDoc.Root, exclude);

            return xDoc;
        }

        /// <summary>
        /// With Api set, the exact text xmlns="spravka-bk-datamodel" is removed so the elements
        /// fall into no namespace, and leaf date values are cut to their date part. The XML is then
        /// deserialized as Пакет with a serializer given no namespace. A declaration spelled
        /// differently, for example with single quotes, is not removed.
        /// </summary>
        public static Пакет? DeserializePackage(string xml)
        {
            if (Api)
            {
                xml = XmlCorrectDateTimeToDate(xml.Replace(@"xmlns=""spravka-bk-datamodel""", ""));
            }
            return Deserialize<Пакет>(xml);
        }

        /// <summary>
        /// Uses the default overrides, so IdВерсии, ДатаКоррекции and НазваниеПринтера are kept.
        /// </summary>
        public static string SerializePackage(Пакет package)
        {
            return Serialize<Пакет>(package);
        }

        /// <summary>
        /// Attaches the reviews to the package elements, then runs Utils.ValidateReviewGuids on the
        /// package. With a null package or null reviews nothing changes and an empty LoadReviews is
        /// returned.
        /// </summary>
        public static LoadReviews LoadReviewsToPacket(Рецензии? reviewsToCopy, Пакет package)
        {
            LoadReviews loadReviews = new LoadReviews();

            if (package != null && reviewsToCopy != null)
            {
                loadReviews = LoadReviewsToEntity(reviewsToCopy, package);

                Utils.ValidateReviewGuids(package, false);
            }

            return loadReviews;
        }

        /// <summary>
        /// Handles reviews with an empty ЭлементПакетаId, which belong to the package itself. Total
        /// counts all reviews, including those for other elements, while Load and Duplicate count
        /// only the package-level ones. For an entity that is not a Пакет only Total is filled.
        /// </summary>
        private static LoadReviews LoadPacketReviews(Рецензии reviewsToCopy, EntityModel entity)
        {
            if (reviewsToCopy == null || entity == null)
            {
                return new LoadReviews();
            }

            LoadReviews loadReviews = new LoadReviews
            {
                Total = reviewsToCopy.Список.Count
            };

            if (entity is not Пакет package)
            {
                return loadReviews;
            }

            for (int i = 0; i < reviewsToCopy.Список.Count; i++)
            {
                if (String.IsNullOrEmpty(reviewsToCopy.Список[i].ЭлементПакетаId))
                {
                    // Check marks the review as placed so LoadReviewsToEntity does not count it as
                    // a bad link. It is set even when the review turns out to be a duplicate.
                    reviewsToCopy.Список[i].Check = true;
                    package.reviews ??= new ObservableCollection<Рецензия>();
                    // Duplicates are detected by guid against reviews already on the package.
                    // Loading the same reviews twice therefore adds nothing and raises Duplicate
                    // instead.
                    if (package.reviews.Where(r => r.guid == reviewsToCopy.Список[i].guid).FirstOrDefault() == null)
                    {
                        package.reviews.Add(reviewsToCopy.Список[i]);
                        loadReviews.Load++;
                    }
                    else
                    {
                        loadReviews.Duplicate++;
                    }
                }
            }

            return loadReviews;
        }

        /// <summary>
        /// Загружает элементы из коллекции Рецензий в соответствующие свойства модели Пакета.
        /// </summary>
        /// <param name="reviewsToCopy">Коллекция Рецензий.</param>
        /// <param name="entity">Заполняемый объект Пакет.</param>
        public static LoadReviews LoadReviewsToEntity(Рецензии reviewsToCopy, EntityModel entity)
        {
            // Package-level reviews are placed first by LoadPacketReviews, which also sets Total;
            // the visitor then places reviews that name an element Id. With null input an empty
            // LoadReviews is returned before anything is changed.
            if (reviewsToCopy == null || entity == null)
            {
                return new LoadReviews();
            }

            LoadReviews loadReviews = LoadPacketReviews(reviewsToCopy, entity);

            // Ids already visited. Load and Duplicate rise only while the first element with a
            // given Id is handled, so another element sharing that Id still receives the reviews
            // but is not counted again. With two elements of Id A and one matching review, Load is
            // 1 although both elements get the review.
            List<string> ListIds = new List<string>();
            var childVisitor = new ForEachVisitor<object, object>((set, arg) =>
            {
                for (int i = 0; i < reviewsToCopy.Список.Count; i++)
                {
                    // A review is placed on each visited element whose Id equals its
                    // ЭлементПакетаId. Which elements are visited is decided by ForEachVisitor and
                    // Accept.
                    if (reviewsToCopy.Список[i].ЭлементПакетаId == set.Id)
                    {
                        reviewsToCopy.Список[i].Check = true;
                        set.reviews ??= new ObservableCollection<Рецензия>();
                        if (set.reviews.Where(r => r.guid == reviewsToCopy.Список[i].guid).FirstOrDefault() == null)
                        {
                            set.reviews.Add(reviewsToCopy.Список[i]);
                            if (!ListIds.Contains(set.Id))
                            {
                                loadReviews.Load++;
                            }
                        }
                        else
                        {
                            if (!ListIds.Contains(set.Id))
                            {
                                loadReviews.Duplicate++;
                            }
                        }
                    }
                }
                // The Id is recorded only after all reviews are checked, so every review for the
                // first element with that Id is counted.
                if (!ListIds.Contains(set.Id))
                {
                    ListIds.Add(set.Id);
                }
            });

            // Accept drives the callback over the entity's elements. The lambda captures the
            // counters and ListIds and updates them during this call.
            entity.Accept(childVisitor, null);

            // Reviews that found no element to attach to are counted as bad links.
            loadReviews.BadLink = reviewsToCopy.Список.Where(r => r.Check == false).ToList().Count;

            return loadReviews;
        }

        /// <summary>
        /// Merges two review lists by guid, starting from a copy of reviews_out. Each review of
        /// reviews_in whose guid is not yet present is appended, so the first occurrence and the
        /// original order are kept: out [g1] and in [g1, g2, g2] give [g1, g2]. Duplicates already
        /// inside reviews_out are kept, and neither input list is changed.
        /// </summary>
        public static List<Рецензия> GetReviewsDistinctFromList(IList<Рецензия> reviews_in, IList<Рецензия>? reviews_out = null)
        {
            List<Рецензия> reviews = new List<Рецензия>();

            if (reviews_out != null)
            {
                reviews = reviews_out.ToList();
            }

            if (reviews_in.Count > 0)
            {
                foreach (var review in reviews_in)
                {
                    if (reviews.Where(x => x.guid == review.guid).FirstOrDefault() == null)
                    {
                        reviews.Add(review);
                    };
                }
            }

            return reviews;
        }

        /// <summary>
        /// Reads Версия from the root attribute first. An empty or missing attribute falls back to
        /// the first direct child element of that name, and if there is no such element First
        /// throws InvalidOperationException.
        /// </summary>
        public static string GetVersionFromXml(string xml)
        {
            string? version = null;
            XDocument xDoc = XDocument.Parse(xml);
            version = xDoc.Root.Attribute("Версия")?.Value;
            if (String.IsNullOrEmpty(version))
            {
                version = (xDoc.Root.Nodes()
                      .Where(node => node is XElement && ((XElement)node).Name.LocalName == "Версия")
                      .First() as XElement)?.Value;
            }

            return version;
        }

        /// <summary>
        /// Same lookup as GetVersionFromXml(string), for Программа: the root attribute first, then
        /// the first direct child element.
        /// </summary>
        public static string GetProgramFromXml(string xml)
        {
            string? program = null;
            XDocument xDoc = XDocument.Parse(xml);
            program = xDoc.Root.Attribute("Программа")?.Value;
            if (String.IsNullOrEmpty(program))
            {
                program = (xDoc.Root.Nodes()
                            .Where(node => node is XElement && ((XElement)node).Name.LocalName == "Программа")
                            .First() as XElement)?.Value;
            }

            return program;
        }

        /// <summary>
        /// old selects where to look: root attributes for old-format XML, direct child elements
        /// otherwise. The two are never mixed, so an old document with only child elements gives
        /// empty strings. A missing value gives "" rather than null or an exception.
        /// </summary>
        public static (string version, string program) GetVersionProgramFromXml(string xml, bool old)
        {
            string? version = "";
            string? program = "";
            XDocument xDoc = XDocument.Parse(xml);
            if (old)
            {
                version = xDoc.Root.Attribute("Версия")?.Value ?? "";
                program = xDoc.Root.Attribute("Программа")?.Value ?? "";
            }
            else
            {
                version = (xDoc.Root.Nodes()
                      .Where(node => node is XElement && ((XElement)node).Name.LocalName == "Версия")
                      .FirstOrDefault() as XElement)?.Value ?? "";
                program = (xDoc.Root.Nodes()
                            .Where(node => node is XElement && ((XElement)node).Name.LocalName == "Программа")
                            .FirstOrDefault() as XElement)?.Value ?? "";
            }


            return (version, program);
        }

        #region Crypt
        /// <summary>
        /// Encrypts the UTF-8 bytes with EncrString and returns base64; the save methods write this
        /// text as the Пакет.xml entry.
        /// </summary>
        private static string Encrypt(this string text)
        {
            return Convert.ToBase64String(EncryptData(Encoding.UTF8.GetBytes(text), EncrString));
        }

        private static string Decrypt(this string text)
        {
            // Text whose lower-cased form contains справк or пакет is taken as plain XML and
            // returned unchanged, so archives holding unencrypted entries still load. Any other
            // text must be base64 of EncryptData output.
            if (text.ToLower().Contains("справк") || text.ToLower().Contains("пакет"))
            {
                return text;
            }
            // Input that is not base64 makes Convert.FromBase64String throw FormatException.
            return Encoding.UTF8.GetString(DecryptData(Convert.FromBase64String(text), EncrString));
        }

        /// <summary>
        /// Шифрует массив данных с помощью указанного пароля
        /// </summary>
        /// <param name="data">Массив данных</param>
        /// <param name="password">Пароль</param>
        /// <returns>Результат шифрирования</returns>
        public static byte[] EncryptData(byte[] data, string password)
        {
            // The output is the IV followed by the ciphertext. Aes.Create gives a random 16-byte
            // IV on each call; it also serves as the PBKDF2 salt and is written unencrypted so
            // DecryptData can read it back. Aes defaults to CBC with PKCS7 padding, so 10 bytes of
            // data give 16 + 16 = 32 bytes.
            byte[] encrypted = null;
            using (var aes = Aes.Create())
            {
                // Rfc2898DeriveBytes with 1000 iterations (HMAC-SHA1 for this constructor) turns
                // the password and IV into 32 bytes, which gives an AES-256 key.
                using var rfc = new Rfc2898DeriveBytes(password, aes.IV, 1000);
                aes.Key = rfc.GetBytes(32);
                using (var msEnc = new MemoryStream())
                {
                    msEnc.Write(aes.IV, 0, aes.IV.Length);
                    // Disposing the CryptoStream writes the final padded block and also closes
                    // msEnc; MemoryStream.ToArray still returns the bytes after closing.
                    using (CryptoStream cs = new CryptoStream(msEnc, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(data, 0, data.Length);
                    }
                    encrypted = msEnc.ToArray();
                }
            }
            return encrypted;
        }

        /// <summary>
        /// Расшифровывает массив данных с помощью указанного пароля
        /// </summary>
        /// <param name="data">Зашифрованный массив данных</param>
        /// <param name="password">Пароль</param>
        /// <returns>Результат дешифрирования</returns>
        public static byte[] DecryptData(byte[] data, string password)
        {
            // Mirrors EncryptData. The first 16 bytes are read as IV and salt, the key is derived
            // the same way, and the rest of the data is decrypted.
            byte[] decrypted = null;
            using (var ms = new MemoryStream(data))
            {
                byte[] iv = new byte[16];
                // After this read the stream stands at byte 16, so the CryptoStream below sees
                // only the ciphertext.
                ms.Read(iv, 0, iv.Length);

                using (var aes = Aes.Create())
                {
                    using var rfc = new Rfc2898DeriveBytes(password, iv, 1000);
                    aes.Key = rfc.GetBytes(32);
                    aes.IV = iv;

                    using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
                    using (var msDec = new MemoryStream())
                    {
                        cs.CopyTo(msDec);
                        decrypted = msDec.ToArray();
                    }
                }
            }

            return decrypted;
        }
        #endregion

        /// <summary>
        /// Returns an XmlReader over the package XML of a stream that holds either a zip archive or
        /// the text form; the whole text is loaded into memory first. The stream is disposed on
        /// both paths, by the archive or by the StreamReader.
        /// </summary>
        public static XmlReader GetXmlReaderFromStream(Stream inStream)
        {
            string xsb;
            if (IsZipFile(inStream))
            {
                xsb = ExtractZipPackageOne(inStream);
            }
            else
            {
                xsb = ReadXsbFromStream(inStream);
            }
            var reader = XmlReader.Create(new StringReader(xsb));

            return reader;
        }

        /// <summary>
        /// Returns the decrypted package entry of the archive, or an empty string when there is
        /// none; the review entry is skipped. The archive disposes inStream because leaveOpen is
        /// false.
        /// </summary>
        public static string ExtractZipPackageOne(Stream inStream)
        {
            var package = "";
            using (ZipArchive archive = new ZipArchive(inStream, ZipArchiveMode.Read, false, Encoding.GetEncoding(866)))
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                // The package entry is returned decrypted. If both "Пакет" and "Пакет.xml" exist,
                // the one listed later wins.
                if (entry.Name == "Пакет" || entry.Name == "Пакет.xml")
                {
                    package = Decrypt(new System.IO.StreamReader(entry.Open()).ReadToEnd());
                }
            }

            return package;
        }
            
        /// <summary>
        /// Works only on seekable streams. The position is reset to 0 before and after the read, so
        /// callers read from the start either way.
        /// </summary>
        public static bool IsZipFile(Stream inStream)
        {
            int numBytesToRead = 4;
            byte[] buffer = new byte[numBytesToRead];
            inStream.Position = 0;
            int numberReaded = inStream.Read(buffer, 0, numBytesToRead);
            inStream.Position = 0;

            if (numberReaded == numBytesToRead)
            {
                if (BitConverter.ToInt32(buffer, 0) == 0x04034b50) // 0x04034b50 = "PK\x3\x4"
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns 6 when the first six bytes, read as UTF-8, match RegexPrefix, as "#1.4  " does,
        /// and 0 otherwise, including for streams shorter than six bytes. A tag with one space such
        /// as "#1.2 x" also matches. The stream is left after the bytes read, not rewound.
        /// </summary>
        public static int IsPrefix(Stream inStream)
        {
            int numBytesToRead = 6;
            int prefixLength = 0;
            byte[] buffer = new byte[numBytesToRead];
            inStream.Position = 0;
            int numberReaded = inStream.Read(buffer, 0, numBytesToRead);

            if (numberReaded == numBytesToRead)
            {
                string prefix = Encoding.UTF8.GetString(buffer);
                if (RegexPrefix.Match(prefix).Success)
                {
                    prefixLength = numBytesToRead;
                }
            }

            return prefixLength;
        }

        /// <summary>
        /// Rewinds, reads the whole stream as UTF-8 (a byte order mark is honoured), then decodes
        /// it like file content. Closing the StreamReader also closes inStream.
        /// </summary>
        public static string ReadXsbFromStream(Stream inStream)
        {
            inStream.Position = 0;
            StreamReader reader = new System.IO.StreamReader(inStream);
            string xml = reader.ReadToEnd();
            reader.Close();

            return ReadXsbFromString(xml);
        }

        /// <summary>
        /// Writes s as UTF-8 without a byte order mark and rewinds, so reading starts at the
        /// beginning. The writer is not disposed, which keeps the MemoryStream open; the caller
        /// owns the stream.
        /// </summary>
        public static Stream GetStreamFromString(string s)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Unlike the string overload, looks for the direct child element first and the root
        /// attribute second, and returns "1.0" instead of throwing when neither exists. Any
        /// VersionPackage value other than Version and Program returns null.
        /// </summary>
        public static string GetVersionFromXml(XDocument xDoc, VersionPackage versionPackage)
        {
            string? version = null;
            string cont = "";
            switch (versionPackage)
            {
                case VersionPackage.Version:
                    cont = "Версия";
                    break;
                case VersionPackage.Program:
                    cont = "Программа";
                    break;
                default:
                    break;
            }
            if (!String.IsNullOrEmpty(cont))
            {
                XElement? elVer = (xDoc.Root.Nodes()?
                          .Where(node => node is XElement && ((XElement)node).Name.LocalName == cont)
                          .FirstOrDefault() as XElement);

                if (elVer != null)
                {
                    version = elVer.Value;
                }
                else
                {
                    XAttribute? attrVer = xDoc.Root.Attribute(cont);
                    if (attrVer != null)
                    {
                        version = attrVer.Value;
                    }
                    else
                    {
                        version = "1.0";
                    }
                }
            }

            return version;
        }

        /// <summary>
        /// Builds the whole archive in memory with the same entries as SaveZipPackageToFile, then
        /// writes its bytes at outStream's current position. outStream is neither rewound nor
        /// flushed.
        /// </summary>
        public static void SaveZipPackageToStream(Stream outStream, ZipPackage zipPackage)
        {
            //создаем поток
            MemoryStream msZip = new MemoryStream();
            // Создать новый архив
            using (ZipArchive archive = new ZipArchive(msZip, ZipArchiveMode.Create, false, Encoding.GetEncoding(866)))
            {
                if (!zipPackage.package.IsNullOrEmpty())
                {
                    var packageEntry = archive.CreateEntry("Пакет.xml", CompressionLevel.Optimal);
                    using (Stream stream = packageEntry.Open())
                    using (MemoryStream packageStream = new MemoryStream(Encoding.UTF8.GetBytes(Encrypt(zipPackage.package))))
                    {
                        packageStream.CopyTo(stream);
                    }
                }

                if (!zipPackage.review.IsNullOrEmpty())
                {
                    var reviewEntry = archive.CreateEntry("Рецензия.xml", CompressionLevel.Optimal);
                    using (Stream stream = reviewEntry.Open())
                    using (MemoryStream reviewStream = new MemoryStream(Encoding.UTF8.GetBytes(zipPackage.review)))
                    {
                        reviewStream.CopyTo(stream);
                    }
                }
            }
            // Disposing the archive above wrote its central directory and closed msZip; ToArray
            // still works on a closed MemoryStream.
            msZip.Close();
            byte[] b = msZip.ToArray();
            outStream.Write(b, 0, b.Length);
        }

        /// <summary>
        /// Collects the package's reviews with Utils.SavePacketToReviews and stores them next to
        /// the package, using the package's own Версия and Программа.
        /// </summary>
        public static void SaveZipPackageToStream(Stream outStream, Пакет package)
        {
            Рецензии? reviews = Utils.SavePacketToReviews(package);
            ZipPackage zipPackage = CreateZipPackage(package.Версия, package.Программа, package, reviews);

            SaveZipPackageToStream(outStream, zipPackage);
        }

        /// <summary>
        /// Serializes packet and reviews with the default overrides and flags the result as new
        /// format. A null argument leaves the matching text null, and the save methods then write
        /// no entry for it.
        /// </summary>
        public static ZipPackage CreateZipPackage(string version, string program, Пакет? packet, Рецензии? reviews)
        {
            ZipPackage zipPackage = new ZipPackage();
            zipPackage.newFormat = true;
            zipPackage.package = packet != null ? Serialize(packet) : null;
            zipPackage.review = reviews != null ? Serialize(reviews) : null;

            return zipPackage;
        }

        /// <summary>
        /// Same layout as WriteXsb but tagged #1.4; ReadXsbFromString decodes it as UTF-32 because
        /// only #1.3 selects gzip. The writer is flushed, not closed, so the caller keeps the
        /// stream.
        /// </summary>
        public static void WriteXsb1_4ToStream(StreamWriter writer, string xml)
        {
            byte[] bytes = Encoding.UTF32.GetBytes(xml);
            string base64String = Convert.ToBase64String(bytes, Base64FormattingOptions.InsertLineBreaks);
            writer.Write(Prfix14);
            writer.Write(base64String);
            writer.Flush();
        }
        /// <summary>
        /// Преобразует пакет в строку версии 1.4
        /// </summary>
        public static string GetXml1_4(this Пакет package)
        {
            // Sets Версия to 1.4 on the caller's package object before writing, so the change
            // remains after the call. The XML comes from GetXmlOld and is written indented into a
            // string.
            var xsetts = new XmlWriterSettings()
            {
                Indent = true //задает отступ
            };

            StringWriter sw = new StringWriter();
            XmlWriter xw = XmlWriter.Create(sw, xsetts);
            package.Версия = "1.4";
            package.GetXmlOld().WriteTo(xw);
            xw.Flush();
            sw.Flush();

            return sw.ToString();
        }

        /// <summary>
        /// Inserts the source items one after another starting at index, so they keep their order:
        /// dest [a, d], index 1, source [b, c] gives [a, b, c, d]. index may equal dest.Count to
        /// append.
        /// </summary>
        public static void InsertRange<T>(this IList<T> dest, int index, IList<T> source)
        {
            foreach (var x in source)
            {
                dest.Insert(index, x);
                index++;
            }
        }

        /// <summary>
        /// Stable insertion sort of Справки by ТитульныйЛист.ЗаполняетсяНа. Dated items end up
        /// ascending, equal dates keep their order, and undated items move behind all dated ones in
        /// their original order. For example, [none, 5, 3] becomes [5, none, 3] and then [3, 5,
        /// none]. Each ТитульныйЛист must be non-null.
        /// </summary>
        public static void SortSpravka(this Пакет package)
        {
            int allSpravkaeCount = package.Справки.Count;
            // The count stays valid because each step removes one item and inserts it back.
            for (int k = 0; k < allSpravkaeCount; k++)
            {
                Справка spravka = package.Справки[k];
                package.Справки.RemoveAt(k);


                bool isInsert = false;
                // Positions 0 to k-1 are already sorted; the item goes before the first one that
                // is undated or later than it. An undated item never matches here and is put back
                // at k.
                for (int i = 0; i < k; i++)
                {
                    if (spravka.ТитульныйЛист.ЗаполняетсяНа.HasValue)
                    {
                        if (!package.Справки[i].ТитульныйЛист.ЗаполняетсяНа.HasValue
                            || package.Справки[i].ТитульныйЛист.ЗаполняетсяНа > spravka.ТитульныйЛист.ЗаполняетсяНа)
                        {
                            package.Справки.Insert(i, spravka);
                            isInsert = true;
                            break;
                        }
                    }
                }
                if (!isInsert)
                {
                    package.Справки.Insert(k, spravka);
                }
            }
        }

    }
}
