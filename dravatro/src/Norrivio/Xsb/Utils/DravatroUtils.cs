/*
 * Static helpers around a package of declarations (Пакет with its Справки) stored as zip files.
 * They save the package and its reviews, carry the attachment folder across when the save path
 * changes, and tell whether the package or its reviews have changed since the last save. They also
 * check the order of the applicant and spouse declarations, swap them, merge declarations from a
 * second package file, compare file versions, and turn Node trees into XsbEntity trees and flat
 * path strings. The static fields hold the current package path, file name, reviews path and save
 * status. SaveFile sets them, and the attachment helpers take the package folder from packetPath,
 * so the path must be set before attachments are copied.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;
using Newtonsoft.Json;
using Norrivio.Xsb.Internal.Model;
using Norrivio.Xsb.UtilsImport.Utils;
using Norrivio.Xsb.UtilsImport.Collections;
using System.Runtime.CompilerServices;

namespace Norrivio.Xsb.Utils {

    public static class DravatroUtils
    {
        /// <summary>
        /// Current package file path shared by the save and attachment helpers; empty until
        /// assigned. The attachment folder is this path with its extension stripped.
        /// </summary>
        private static string _packetPath = "";

        /// <summary>
        /// Prefix written before the message attribute in the strings built by GetValueResult.
        /// </summary>
        public const string messageKey = " message=\"";

        /// <summary>
        /// SetValueEx compares the root entity name with this value to decide whether to
        /// deserialize the whole package.
        /// </summary>
        public static string packetName
        {
            get 
            { 
                return "Пакет"; 
            }
        }

        public static string spravkiName
        {
            get
            {
                return "Справки";
            }
        }

        private static string _reviewsPath = "";
        private static string extXsbr = ".xsbr";
        private static string extXsb = ".xsb";
        private static string _packetFileName = "";
        /// <summary>
        /// Stays false until SaveFile finishes. While it is false, both modification checks report
        /// a change, and a save to a new path removes the old folder and files.
        /// </summary>
        private static bool _saveStatus = false;
        /// <summary>
        /// Default of 60 when nothing assigns a value; the shown code only stores it.
        /// </summary>
        private static int _intervalAutoSave = 60;

        public static string packetPath
        {
            get
            {
                return _packetPath;
            }
            set
            {
                _packetPath = value;
            }
        }

        public static string packetFileName
        {
            get
            {
                return _packetFileName;
            }
            set
            {
                _packetFileName = value;
            }
        }

        public static string reviewsPath
        {
            get
            {
                return _reviewsPath;
            }
            set
            {
                _reviewsPath = value;
            }
        }

        public static bool saveStatus
        {
            get
            {
                return _saveStatus;
            }
            set
            {
                _saveStatus = value;
            }
        }

        public static int intervalAutoSave
        {
            get
            {
                return _intervalAutoSave;
            }
            set
            {
                _intervalAutoSave = value;
            }
        }

        /// <summary>
        /// Writes the package to path, makes that path the current package path, and, when the path
        /// differs from the previous one, carries the attachment folder across and cleans up the
        /// old location.
        /// </summary>
        public static void SaveFile(string path, Пакет package, bool saveReviews = true)
        {
            // The check uses Contains rather than EndsWith, so "report" becomes "report.xsb", but
            // any path that already holds ".xsb" anywhere is left unchanged.
            if (!packetPath.Contains(extXsb))
            {
                packetPath += extXsb;
            }
            if (!path.Contains(extXsb))
            {
                path += extXsb;
            }
            // The previous path is kept because packetPath is overwritten next, and the old folder
            // and files must still be found afterwards.
            string packetPathTmp = packetPath;
            packetPath = path;
            // For "D:\p\report.xsb" this stores "report".
            packetFileName = Path.GetFileNameWithoutExtension(path);

            // Preparation clears redundant personal data and validates ids before the modification
            // time is stamped and the zip is written.
            DravatroUtils.PreparePacket(package);
            package.UpdateModificationDateTime();

            // With saveReviews false, null is passed to the zip writer in place of reviews.
            Рецензии reviews = null;
            if (saveReviews)
            {
                reviews = Utils.SavePacketToReviews(package);
            }

            XsbUtils.SaveZipPackageToFile(path, package.Версия, package.Программа, package, reviews);
            // The comparison ignores case, so "A.xsb" and "a.XSB" count as the same file and
            // nothing is moved.
            if (path.ToLower() != packetPathTmp.ToLower())
            {
                // Both folders are their paths without the extension: "D:\p\old.xsb" gives
                // "D:\p\old".
                string oldFolder = packetPathTmp.Substring(0, packetPathTmp.Length - Path.GetExtension(packetPathTmp).Length);
                string newFolder = path.Substring(0, path.Length - Path.GetExtension(path).Length);
                lock (new object())
                {
                    if (Directory.Exists(oldFolder))
                    {
                        // The whole tree is copied into the new folder, overwriting files of the
                        // same name.
                        CopyFilesRecursively(oldFolder, newFolder);

                        // The old folder is deleted only before the first successful save; after
                        // that it is left in place beside the new copy.
                        if (!saveStatus)
                            Directory.Delete(oldFolder, true);
                    }

                    if (!saveStatus)
                    {
                        //удаляем файлы временные если они есть
                        if (File.Exists(packetPathTmp))
                        {
                            File.Delete(packetPathTmp);
                        }

                        if (File.Exists(packetPathTmp + ".json"))
                        {
                            File.Delete(packetPathTmp + ".json");
                        }
                    }

                    //удаляем файлы ~$ если они есть
                    string packetPathFileTmp = ToTemporalFile(packetPathTmp);
                    // The "~$" file next to the old path is removed whatever the save status.
                    if (File.Exists(packetPathFileTmp))
                    {
                        File.Delete(packetPathFileTmp);
                    }

                }
            }
            // From here on, IsPacketModified and IsReviewModified go on to compare hashes instead
            // of reporting a change right away.
            saveStatus = true;
        }

        /// <summary>
        /// Writes only the reviews to path, with ".xsbr" appended if it is missing, by passing null
        /// as the package to the zip writer. It does not change packetPath or saveStatus.
        /// </summary>
        public static void SaveReviews(string path, Пакет package)
        {

            reviewsPath = path;
            if (!reviewsPath.Contains(extXsbr))
            {
                reviewsPath += extXsbr;
            }

            Utils.ValidatePackageIds(package);
            Рецензии reviews = Utils.SavePacketToReviews(package);
            XsbUtils.SaveZipPackageToFile(reviewsPath, package.Версия, package.Программа, null, reviews);

        }

        /// <summary>
        /// Сохраняет вложенный файл из модели в папку пакета
        /// </summary>
        /// <param name="entity">который нужно сохранить</param>
        /// <returns></returns>
        internal static bool CopyFileAppendix(this XsbEntity entity)
        {
            // Nothing in the method sets this to false, so the method either returns true or
            // throws.
            bool result = true;

            // The package folder is created on demand from packetPath; if packetPath is empty this
            // gives an empty folder name.
            string folderPath = packetPath.Substring(0, packetPath.Length - Path.GetExtension(packetPath).Length);
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            // The target keeps only the file name of entity.Value, so attachments with the same
            // name from different folders map to the same target file.
            string filepath = GetFullPathFileAppendix(entity.Value);
            // When the attachment already sits at the target (full paths compared without regard
            // to case), the delete and copy are skipped; deleting first would destroy the source.
            bool sameFile = string.Equals(Path.GetFullPath(filepath), Path.GetFullPath(entity.Value), StringComparison.OrdinalIgnoreCase);

            //удаляем файл если он есть
            if (!sameFile && File.Exists(filepath))
            {
                File.Delete(filepath);
            }

            if (!sameFile)
                File.Copy(entity.Value, filepath);

            // The operation attribute is set to "100", the value that GetValueResult skips when
            // allrecord is false.
            if (result && entity.ElementAttributes.ContainsKey("operation"))
                entity.ElementAttributes["operation"] = "100";

            return result;
        }

        /// <summary>
        /// Maps an attachment path into the package folder. With packetPath "/home/u/pkt.xsb" and
        /// filePath "C:\in\scan.pdf", the backslashes become '/', the name "scan.pdf" is extracted,
        /// and the result is "/home/u/pkt/scan.pdf". Null or empty input returns an empty string.
        /// </summary>
        internal static string GetFullPathFileAppendix(string filePath)
        {
            string filePathFull = string.Empty;
            if (!string.IsNullOrEmpty(filePath))
            {
                // Так как присоединение полных путей приводит в UNIX системах к некорректному имени(так как имя воспринимается как корень)
                // то сначала кэнонизируем полный путь приводя все разделители пути к кроссплатформенному единообразному виду,
                // а потом "сбрасываем" все пути приводя файл к одному уровневым вместе с папкой "пакет"
                filePath = filePath.Replace('\\', Path.DirectorySeparatorChar);
                string fileName = Path.GetFileName(filePath);
                filePathFull = Path.Combine(packetPath.Substring(0, packetPath.Length - Path.GetExtension(packetPath).Length), fileName);
            }

            return filePathFull;
        }

        /// <summary>
        /// Копирует файлы с заменой
        /// </summary>
        /// <param name="sourcePath">папка из которой нужно копировать</param>
        /// <param name="targetPath">папка в которую нужно копировать</param>
        private static void CopyFilesRecursively(string sourcePath, string targetPath)
        {
            // The target root and every subdirectory are created before any file is copied, so
            // that each File.Copy has an existing destination folder; existing files are
            // overwritten.
            if (!Directory.Exists(targetPath))
                Directory.CreateDirectory(targetPath);

            foreach (string dirPath in Directory.GetDirectories(sourcePath, "*",
                SearchOption.AllDirectories))
                Directory.CreateDirectory(dirPath.Replace(sourcePath, targetPath));

            foreach (string filePath in Directory.GetFiles(sourcePath, "*.*",
                SearchOption.AllDirectories))
                File.Copy(filePath, filePath.Replace(sourcePath, targetPath), true);
        }

        /// <summary>
        /// Renames the file by inserting add before its extension: "D:\p\a.xsb" with add "bak"
        /// becomes "D:\p\a.bak.xsb". An existing file of that name is deleted first, because
        /// File.Move fails when the target exists. A missing source does nothing.
        /// </summary>
        public static void SaveBakFile(string path, string add )
        {
            if (File.Exists(path))
            {
                string ext = Path.GetExtension(path);
                string newFileName = path.Substring(0, path.Length - ext.Length) + "." + add + ext;

                if (File.Exists(newFileName))
                {
                    File.Delete(newFileName);
                }

                File.Move(path, newFileName);
            }
        }

        /// <summary>
        /// Returns the file's creation time, not its last write time, formatted as
        /// year.month.day.hour.minute.second with a 24-hour clock; a missing file gives an empty
        /// string.
        /// </summary>
        public static string GetLastWriteTime(string path)
        {
            if (File.Exists(path))
            {
                FileInfo fileInfo = new FileInfo(path);
                return fileInfo.CreationTime.ToString("yyyy.MM.dd.HH.mm.ss");
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Создание нового имени файла.  
        /// Шаблон имени: ФИО заявителя + текущая дата
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        public static string GetNewNamePacket(Пакет packet)
        {
            // Returns null when there are no declarations or the first one has an empty ФИО.
            // Otherwise it returns the first declaration's ФИО, a space and today's date as
            // yyyy-MM-dd. The title page and identity document of the first declaration are
            // assumed to be non-null.
            string packetFileName = null;

            if(packet.Справки.Count > 0 && 
                !string.IsNullOrEmpty(packet.Справки[0].ТитульныйЛист.ЛичныеДанныеЗаявителя.ДокументУдостоверяющийЛичность.ФИО) ) 
            {
                packetFileName = packet.Справки[0].ТитульныйЛист.ЛичныеДанныеЗаявителя.ДокументУдостоверяющийЛичность.ФИО + " " + DateTime.Today.ToString("yyyy-MM-dd");
            }

            return packetFileName;
        }

        /// <summary>
        /// "D:\p\a.xsb" becomes "D:\p\~$a.xsb"; a bare file name has no directory, and the ?? turns
        /// that into an empty prefix.
        /// </summary>
        public static string ToTemporalFile(string path)
        {
            return Path.Combine(Path.GetDirectoryName(path) ?? string.Empty, "~$" + Path.GetFileName(path));
        }

        /// <summary>
        /// The first branch strips "~$" from a bare name ("~$a.xsb" becomes "a.xsb"); the second
        /// strips it from the file name part of a full path. Anything else, null included, comes
        /// back unchanged.
        /// </summary>
        public static string FromTemporalFile(string path)
        {
            if (path != null && path.StartsWith("~$"))
            {
                return path.Substring(2);
            }
            else if (Path.GetFileName(path) != null && Path.GetFileName(path)!.StartsWith("~$"))
            {
                return Path.Combine(Path.GetDirectoryName(path), Path.GetFileName(path).Substring(2));
            }

            return path;
        }

        /// <summary>
        /// Uses the same two checks as FromTemporalFile, so a path counts as temporary exactly when
        /// FromTemporalFile would change it.
        /// </summary>
        public static bool IsTemporalFile(string path)
        {
            if (path != null && path.StartsWith("~$"))
            {
                return true;
            }
            else if (Path.GetFileName(path) != null && Path.GetFileName(path)!.StartsWith("~$"))
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Before the first save it always reports a change. After that it reports one if the
        /// package flags unsaved declarations or if any declaration's stored LastSaveIdВерсии
        /// differs from its current MD5 string. A saved package with no declarations and no flag
        /// reports no change.
        /// </summary>
        public static bool IsPacketModified(Пакет package)
        {
            if (!DravatroUtils.saveStatus)
            {
                return true;
            }

            if (package.hasUnsavedDeclarations)
            {
                return true;
            }

            foreach (Справка spravka in package.Справки)
            {
                if (spravka.LastSaveIdВерсии != spravka.CalcMD5String())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// After a save, a change is reported only when the stored ReviewsHash differs from a
        /// freshly computed one.
        /// </summary>
        public static bool IsReviewModified(Пакет package)
        {
            if (!DravatroUtils.saveStatus)
            {
                return true;
            }

            if (package.ReviewsHash != package.CalcReviewsHash())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks what ChangeOwner needs: a first declaration, a second declaration filled for the
        /// spouse, and a Паспорт as the spouse's identity document. It returns codes 1, 2 or 3 with
        /// response false for the first check that fails; success leaves the code at its default.
        /// </summary>
        public static Response IsPossiblyChangeOwner(Пакет package)
        {
            Response response = new Response();
            response.response = true;

            if (package.Справки.Count == 0)
            {
                response.code = 1;
                response.message = "не создана справка заявителя.";
                response.response = false;
                return response;
            }

            Пол? ownerGender = package.Справки[0].ТитульныйЛист.ЛичныеДанныеЗаявителя.ДокументУдостоверяющийЛичность.Пол;

            // Если справка супруга не создана, сообщаем об отсутствии справки
            if (package.Справки.Count == 1 || package.Справки[1].ТитульныйЛист.ЗаполняетсяНа != ЗаполняетсяНа.НаСупругаИлиСупругу)
            {
                // The masculine wording is used only when the applicant is recorded as female;
                // male or unknown gender gets the feminine wording.
                response.code = 2;
                response.message = $"для {(ownerGender == Пол.Женский ? "супруга" : "супруги")} заявителя не создана справка.";
                response.response = false;
                return response;
            }

            // Если в справке супруга нет данных паспорта, сообщаем об их отсутствии и невозможности совершения операции
            if (!(package.Справки[1].ТитульныйЛист.ЛичныеДанные.ДокументУдостоверяющийЛичность is Паспорт))
            {
                response.code = 3;
                response.message = $"для {(ownerGender == Пол.Женский ? "супруга" : "супруги")} заявителя не указан паспорт гражданина РФ.";
                response.response = false;
                return response;
            }

            return response;
        }

        /// <summary>
        /// Ставит справки в пакете в обратном порядке.
        /// </summary>
        /// <param name="package"></param>
        public static void ChangeOwner(Пакет package)
        {
            // Only the first two declarations change places and swap roles; declarations from
            // index 2 on keep their order. col[1] must exist, which IsPossiblyChangeOwner checks
            // beforehand.
            ObservableCollection<Справка> col = new ObservableCollection<Справка>();
            col.AddRange(package.Справки);

            // The package's collection is emptied here and refilled at the end from the copy, so
            // the same instance keeps its contents in the new order.
            for (int i = package.Справки.Count - 1; i >= 0; i--)
            {
                package.Справки.RemoveAt(i);
            }

            // The former spouse becomes the applicant: its ЛичныеДанные move into
            // ЛичныеДанныеЗаявителя, its document type becomes "ПаспортЗаявителя", and the spouse
            // slot is cleared.
            col[1].ТитульныйЛист.ЗаполняетсяНа = ЗаполняетсяНа.НаСебя;
            col[1].ТитульныйЛист.ЛичныеДанныеЗаявителя = col[1].ТитульныйЛист.ЛичныеДанные;
            col[1].ТитульныйЛист.ЛичныеДанныеЗаявителя.ДокументУдостоверяющийЛичность.Тип = "ПаспортЗаявителя";
            col[1].ТитульныйЛист.ЛичныеДанные = null;

            // The former applicant becomes the spouse, with the applicant data moved into
            // ЛичныеДанные and the document type set to "Паспорт".
            col[0].ТитульныйЛист.ЗаполняетсяНа = ЗаполняетсяНа.НаСупругаИлиСупругу;
            col[0].ТитульныйЛист.ЛичныеДанные = col[0].ТитульныйЛист.ЛичныеДанныеЗаявителя;
            col[0].ТитульныйЛист.ЛичныеДанные.ДокументУдостоверяющийЛичность.Тип = "Паспорт";
            col[0].ТитульныйЛист.ЛичныеДанныеЗаявителя = null;

            // [A, B, C] becomes [B, A, C].
            col.Move(1, 0);

            for (int i = 0; i < col.Count; i++)
            {
                package.Справки.Add(col[i]);
            }
        }

        /// <summary>
        /// For each declaration the printer name (null treated as empty) goes through
        /// OsVersion.GetPrinterAppOsVersion. When the first declaration is filled for the
        /// applicant, its ЛичныеДанные are cleared, because only ЛичныеДанныеЗаявителя is used for
        /// that role.
        /// </summary>
        public static void PreparePacket(Пакет package)
        {
            for (int i = 0; i < package.Справки.Count; i++)
            {

                if (package.Справки[0].ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСебя)
                {
                    package.Справки[0].ТитульныйЛист.ЛичныеДанные = null;
                }

                package.Справки[i].ТитульныйЛист.НазваниеПринтера = OsVersion.GetPrinterAppOsVersion(package.Справки[i].ТитульныйЛист.НазваниеПринтера ?? string.Empty);
            }

            // Ids are validated only after all declarations have been changed.
            Utils.ValidatePackageIds(package);
        }

        /// <summary>
        /// Проверка необходимости PreparePacket
        /// </summary>
        /// <param name="package"></param>
        /// <returns></returns>
        public static bool CheckIfPreparePacketIsRequired(Пакет package)
        {
            // Returns true when any declaration after the first lacks ЛичныеДанныеZаявителя; the
            // first declaration is never checked, so a package with zero or one declaration gives
            // false.
            if (package.Справки.Count > 1)
            {
                for (int i = 1; i < package.Справки.Count; i++)
                {
                    if (package.Справки[i].ТитульныйЛист.ЛичныеДанныеЗаявителя == null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only index 1 is examined; a spouse declaration at any other position is not detected.
        /// </summary>
        public static bool IsSpouseExist(Пакет packet_)
        {
            bool is_spouse_exist = false;
            if (packet_.Справки.Count >= 2) is_spouse_exist = packet_.Справки[1].ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСупругаИлиСупругу;
            return is_spouse_exist;
        }

        /// <summary>
        /// A load exception gives code 1. A null package or null reviews gives response false with
        /// the code left at its default. The reviews are not compared with the package's contents.
        /// </summary>
        public static Response IsReviewsValid(string path, Пакет package)
        {
            Response response = new Response();
            response.response = true;

            Рецензии reviewIn = null;
            try
            {
                reviewIn = XsbUtils.LoadReviewsFromFile(path);
            }
            catch
            {
                response.code = 1;
                response.message = "Ошибка привязки рецензий. Загрузить рецензии '" + path + "' не удалось";
                response.response = false;
                return response;
            }

            if (package == null || reviewIn == null)
            {
                response.response = false;
            }

            return response;
        }

        /// <summary>
        /// Returns the first declaration with the given role, or null when the package, its list or
        /// the role is missing.
        /// </summary>
        private static Справка GetPersonByRole(Пакет package, ЗаполняетсяНа role)
        {
            if (package == null || package.Справки == null || package.Справки.Count < 1)
            {
                return null;
            }

            Справка person = null;
            foreach (Справка spravka in package.Справки)
            {
                if (spravka.ТитульныйЛист.ЗаполняетсяНа == role)
                {
                    person = spravka;
                    break;
                }
            }

            return person;
        }

        /// <summary>
        /// For the applicant the gender is read from ЛичныеДанныеЗаявителя, for everyone else from
        /// ЛичныеДанные. A null person, title page, data or document, or a gender with no value,
        /// gives null.
        /// </summary>
        private static Пол? GetPersonGender(Справка person)
        {
            var docData = person?.ТитульныйЛист?.ЗаполняетсяНа == ЗаполняетсяНа.НаСебя ? person.ТитульныйЛист.ЛичныеДанныеЗаявителя : person?.ТитульныйЛист?.ЛичныеДанные;
            if (docData == null || 
                docData.ДокументУдостоверяющийЛичность == null ||
                !docData.ДокументУдостоверяющийЛичность.Пол.HasValue)
            {
                return null;
            }
            return docData.ДокументУдостоверяющийЛичность.Пол;
        }

        /// <summary>
        /// Unlike GetPersonGender, this prefers ЛичныеДанные and falls back to
        /// ЛичныеДанныеЗаявителя. Roles other than the three handled keep an empty role, and an
        /// unknown gender yields the feminine word ("супруга", "дочь").
        /// </summary>
        private static (string fio, string role) GetPersonFioAndRole(Справка person)
        {
            string fio = "", role = "";
            Пол? gender = default;

            var personalData = person?.ТитульныйЛист?.ЛичныеДанные ?? person?.ТитульныйЛист?.ЛичныеДанныеЗаявителя;
            var docData = personalData?.ДокументУдостоверяющийЛичность;
            if (docData != null)
            {
                fio = docData.ФИО ?? "";
                gender = docData.Пол;
            }

            if (person?.ТитульныйЛист?.ЗаполняетсяНа != null)
            {
                switch (person?.ТитульныйЛист?.ЗаполняетсяНа)
                {
                    case ЗаполняетсяНа.НаСебя:
                        role = "заявитель";
                        break;
                    case ЗаполняетсяНа.НаСупругаИлиСупругу:
                        role = gender == Пол.Мужской ? "супруг" : "супруга";
                        break;
                    case ЗаполняетсяНа.НаНесовершеннолетнегоРебенка:
                        role = gender == Пол.Мужской ? "сын" : "дочь";
                        break;
                }
            }

            return (fio, role);
        }

        /// <summary>
        /// Decides whether one donor declaration may move into the recipient. The donor's applicant
        /// is always refused, and so is a spouse when the recipient already has one, when a donor
        /// spouse was already accepted, or when both genders are known and match the recipient
        /// applicant's. Children and other roles always pass. newSpouseAdded is passed by ref so
        /// the decision carries across the calls in UnionPackets.
        /// </summary>
        private static UnionPackageStatItem MergePerson(Пакет package, Справка personIn, Справка mainPerson, Справка spousePerson, Пол? mainPersonGender, Пол? spousePersonGender, int personCount, ref bool newSpouseAdded)
        {
            var (fio, role) = GetPersonFioAndRole(personIn);

            // The item starts as transferred; each refusal branch below clears the flag and fills
            // the reason and the recommendation.
            UnionPackageStatItem result = new UnionPackageStatItem(true, fio, role, "", "");

            if (personIn.ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСебя)
            {
                result.transferred = false;
                (result.fio, result.role) = GetPersonFioAndRole(personIn);
                result.declineReason = "Справка заявителя не подлежит переносу.";
                result.recommendation = result.declineReason;
                return result;
            }

            if (personIn.ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСупругаИлиСупругу && spousePerson != null)
            {
                result.transferred = false;
                (result.fio, result.role) = GetPersonFioAndRole(personIn);
                result.declineReason = "Супруг/супруга уже имеется в пакете-реципиенте.";
                result.recommendation = "Для переноса данной справки из пакета-донора рекомендуется удалить справку на супруга/супругу из пакета-реципиента.";
                return result;
            }

            if (personIn.ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСупругаИлиСупругу && newSpouseAdded)
            {
                result.transferred = false;
                (result.fio, result.role) = GetPersonFioAndRole(personIn);
                result.declineReason = "Супруг/супруга уже добавлены из пакета-донора.";
                result.recommendation = "Для переноса данной справки из пакета-донора рекомендуется удалить предыдущую справку на супруга/супругу из пакета-донора.";
                return result;
            }

			// A spouse whose gender or the applicant's gender is unknown passes this check and is
			// counted as the added spouse.
			if (personIn.ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСупругаИлиСупругу) {
                var tmp = GetPersonGender(personIn);
                if (tmp != null && mainPersonGender != null && tmp == mainPersonGender) {
					result.transferred = false;
					(result.fio, result.role) = GetPersonFioAndRole(personIn);
					result.declineReason = "Пол супруга/супруги совпадает с полом заявителя.";
					result.recommendation = "Для переноса данной справки из пакета-донора рекомендуется изменить в ней пол супруга/супруги.";
				}
				else {
					// Set only when a spouse is accepted, so a later donor spouse is refused by
					// the branch above.
					newSpouseAdded = true;
				}
			}

			return result;
        }

        /// <returns>
        ///     0 - success;
        ///     1 - read error;
        ///     2 - empty source package;
        ///     3 - empty added package;
        ///</returns>
        public static Response UnionPackets(string path, Пакет package)
        {
            // On success, response.response carries a UnionPackageResponse with one statistics
            // item per donor declaration; each error path replaces it with null.
            Response response = new Response { response = new UnionPackageResponse(package, null) };

            // Добавление в пустой пакет не имеет смысла
            if (package?.Справки == null || package.Справки.Count < 1)
            {
                // Code 2 is returned before the donor file is read, so an empty recipient never
                // triggers a load.
                response.code = 2;
                response.message = "В исходном пакете нет справок";
                response.response = null;
                return response;
            }

            Пакет packageIn = null;
            try
            {
                packageIn = XsbUtils.LoadPackageFromFile(path);
            }
            catch
            {
                // Any exception while loading becomes code 1, with the path in the message.
                response.code = 1;
                response.message = "Ошибка присоединения справок. Загрузить пакет '" + path + "' не удалось";
                response.response = null;
                return response;
            }

            // Пустой пакет тоже не подходит
            if (packageIn?.Справки == null || packageIn.Справки.Count < 1)
            {
                response.code = 3;
                response.message = "В присоединяемом пакете нет справок";
                response.response = null;
                return response;
            }

            // The recipient's roles and genders are read before its collection is cleared, because
            // the collection is rebuilt below from these references.
            Справка mainPersonPackage = GetPersonByRole(package, ЗаполняетсяНа.НаСебя);
            Справка spousePersonPackage = GetPersonByRole(package, ЗаполняетсяНа.НаСупругаИлиСупругу);
            Пол? mainPersonPackageGender = GetPersonGender(mainPersonPackage);
            Пол? spousePersonPackageGender = GetPersonGender(spousePersonPackage);

            Справка spousePersonPackageIn = GetPersonByRole(packageIn, ЗаполняетсяНа.НаСупругаИлиСупругу);
            Пол? spousePackageInGender = GetPersonGender(spousePersonPackageIn);

            // True only when the recipient has no spouse, the donor has one, and both the
            // recipient applicant's and the donor spouse's genders are known and differ. In that
            // case the recipient's children are added after the donor declarations. Recipient [A,
            // C(child)] and donor [A', S(spouse)] give [A, S, C], with A' refused; if S has no
            // gender, the result is [A, C, S].
            bool noStrictSpouse = spousePersonPackage == null && spousePersonPackageIn != null && mainPersonPackageGender != null && spousePackageInGender != null && mainPersonPackageGender != spousePackageInGender;

            var spousesList = new List<Справка>();

            // Only the first applicant, the first spouse and the children survive the Clear below.
            // The children are collected into spousesList and take the applicant's
            // ЛичныеДанныеЗаявителя, or null when there is no applicant.
            foreach (Справка spravka in package.Справки)
            {
                if (spravka.ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаНесовершеннолетнегоРебенка)
                {
                    spravka.ТитульныйЛист.ЛичныеДанныеЗаявителя = mainPersonPackage?.ТитульныйЛист?.ЛичныеДанныеЗаявителя;
                    spousesList.Add(spravka);
                }
            }
            package.Справки.Clear();

            if (mainPersonPackage != null)
            {
                package.Справки.Add(mainPersonPackage);
            }

            if (spousePersonPackage != null)
            {
                // The kept spouse is given the recipient applicant's ЛичныеДанныеЗаявителя, just
                // as the children are.
                if (mainPersonPackage != null &&  mainPersonPackage.ТитульныйЛист != null)
                {
                    spousePersonPackage.ТитульныйЛист.ЛичныеДанныеЗаявителя = mainPersonPackage.ТитульныйЛист.ЛичныеДанныеЗаявителя;
                }
                package.Справки.Add(spousePersonPackage);
            }

            if (!noStrictSpouse)
            {
                package.Справки.AddRange(spousesList);
            }

            // Starts false for each merge; MergePerson sets it when it accepts the first donor
            // spouse.
            bool newSpouseAdded = false;
            foreach (Справка spravka in packageIn.Справки)
            {
                // Every donor declaration gets a statistics item, transferred or not, in donor
                // order.
                UnionPackageStatItem tmpResult = MergePerson(package, spravka, mainPersonPackage, spousePersonPackage, mainPersonPackageGender, spousePersonPackageGender, packageIn.Справки.Count, ref newSpouseAdded);
                (response.response as UnionPackageResponse).statisticsList.Add(tmpResult);
                if (tmpResult.transferred)
                {
                    // Перед запихиванием в основной пакет копируем ЛичныеДанныеЗаявителя заявителя исходного пакета в переносимую справку
                    if (mainPersonPackage != null && mainPersonPackage.ТитульныйЛист != null)
                    {
                        // Transferred declarations take the recipient applicant's data, so that
                        // every declaration points to the same applicant.
                        spravka.ТитульныйЛист.ЛичныеДанныеЗаявителя = mainPersonPackage.ТитульныйЛист.ЛичныеДанныеЗаявителя;
                    }

                    package.Справки.Add(spravka);
                }
            }

            if (noStrictSpouse)
            {
                package.Справки.AddRange(spousesList);
            }

            // Ids are validated once, after all recipient and donor declarations are in place.
            Utils.ValidatePackageIds(package);
            return response;
        }


        /// <summary>
        /// Reads the program and form-printing versions stored in the file. If the application's
        /// package version is newer than the file's, or the file has none, it returns code 1 when
        /// the application version is also newer than the file's form-printing version (or that is
        /// missing), and code 2 otherwise. If the file is newer it returns code 3; equal versions
        /// give response true.
        /// </summary>
        public static Response CheckVersion(string packageVersion, string appVersion, string path)
        {
            Response response = new Response();
            response.response = true;

            ZipPackage stream = XsbUtils.LoadZipPackageFromFile(path);

            var (packageProgVersion, formPrintingProgramAppVersion) = XsbUtils.GetVersionProgramFromXml(stream.package, !stream.newFormat);

            // Versions are compared component by component, numerically where possible; a missing
            // version in the file counts as older.
            var cmpPacket = !String.IsNullOrEmpty(packageProgVersion) ? CompareVersions(packageVersion, packageProgVersion) : 1;

            // For example, packageVersion "2.10" against a file's "2.9" compares 10 with 9
            // numerically, so cmpPacket is positive.
            if (cmpPacket > 0) // формат справок правильный, а версия больше
            {
                var cmpApp = !String.IsNullOrEmpty(formPrintingProgramAppVersion) ? CompareVersions(appVersion, formPrintingProgramAppVersion) : 1;

                if (cmpApp > 0) // Форма печати больше версии в пакете тоже
                {
                    response.code = 1;
                    response.message = "Справка, которую Вы хотите открыть, подготовлена в предыдущей версии СПО «Справки БК».\n" +
                                       "В соответствии с действующей редакцией Указа Президента Российской Федерации от 23.06.2014 № 460 форма справок была изменена.\n" +
                                       "Для обеспечения возможности заполнения и печати справок в актуальной форме, формат файла справки будет изменен.\n" +
                                       "Последующее его открытие устаревшими версиями СПО «Справки БК» станет невозможным. ";
                    response.response = false;
                    return response;

                }
                else // версия больше, а форма печати меньше
                {
                    response.code = 2;
                    response.message = "Справка, которую Вы хотите открыть, подготовлена в предыдущей версии программы. " +
                                       "В соответствии с Указами Президента Российской Федерации от 10.12.2020 г. № 778 форма печати справок изменена. " +
                                       "Для обеспечения возможности печати справок по новой форме формат файла справки будет изменен. " +
                                       "Последующее его открытие устаревшей версией программы «Справки БК» станет невозможным.";
                    response.response = false;
                    return response;
                }
            }
            else if (cmpPacket < 0) // версия меньше, формат неправильный
            {
                response.code = 3;

                // The message names the version only when the file records one.
                if (String.IsNullOrEmpty(formPrintingProgramAppVersion))
                {
                    response.message = "Справка создана в новой версии программы. Открытие справки невозможно.";
                }
                else
                {
                    response.message = "Справка создана в программе версии " + formPrintingProgramAppVersion + ". Открытие справки невозможно. Воспользуйтесь новой версией.";
                }
                response.response = false;
                return response;
            }

            return response;
        }

        /// <summary>
        /// Returns only a sign. A null argument falls back to String.Compare, where null orders
        /// first. Missing components count as "0", so "1.2" equals "1.2.0". A pair that is not
        /// fully numeric is compared as strings, so "1a" and "1b" compare by text.
        /// </summary>
        private static int CompareVersions(string a, string b)
        {
            if (a == null || b == null)
                return String.Compare(a, b);
            string[] pa = a.Split('.');
            string[] pb = b.Split('.');
            for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
            {
                string sa = i < pa.Length ? pa[i] : "0";
                string sb = i < pb.Length ? pb[i] : "0";
                int cmp = long.TryParse(sa, out long na) && long.TryParse(sb, out long nb) ? na.CompareTo(nb) : String.Compare(sa, sb);
                if (cmp != 0)
                    return cmp;
            }
            return 0;
        }

        /// <summary>
        /// Builds a flat entity named "root" from the direct children only, keeping value nodes
        /// whose value is not null. Deeper levels, operations and paths are dropped.
        /// </summary>
        internal static XsbEntity GetXsbEntity(Node node)
        {
            XsbEntity xsbEntity = new XsbEntity();
            xsbEntity.Name = "root";
            foreach (Node child in node.ChildrenNodes)
            {
                if (child.Type == TypeJson.Value && child.Value != null)
                {
                    XsbEntity xsbEntityChild = new XsbEntity();
                    xsbEntityChild.Name = child.Name;
                    xsbEntityChild.Value = child.Value;
                    xsbEntity.Items.Add(xsbEntityChild);
                }
            }
            return xsbEntity;
        }

        /// <summary>
        /// Copies the node tree recursively. Every entity gets an "operation" attribute holding the
        /// numeric value of node.Operation, and a "path" attribute only when TypePath is not None.
        /// Entities with children become XsbObject, leaves become XsbElement.
        /// </summary>
        internal static XsbEntity GetXsbEntityFull(Node node)
        {
            XsbEntity xsbEntity = new XsbEntity();
            xsbEntity.Name = node.Name;
            xsbEntity.Value = node.Value;
            xsbEntity.ElementAttributes.Add("operation", ((int)node.Operation).ToString());
            if (node.TypePath != TypePath.None)
            {
                xsbEntity.ElementAttributes.Add("path", ((int)node.TypePath).ToString());
            }
            if (node.ChildrenNodes.Count > 0) 
            {
                xsbEntity.XsbEntityType = XsbObjectTypes.XsbObject;
            }
            else
            {
                xsbEntity.XsbEntityType = XsbObjectTypes.XsbElement;
            }

            foreach (Node child in node.ChildrenNodes)
            {
                 XsbEntity xsbEntityChild = GetXsbEntityFull(child);
                 xsbEntity.Items.Add(xsbEntityChild);
            }
            return xsbEntity;
        }

        /// <summary>
        /// The node's name must parse as an integer index into spravki; other names, and entities
        /// without children, are ignored. The matching declaration is then updated through a
        /// DeserializeUIVisitor.
        /// </summary>
        public static void SetValue(Node node, ObservableCollection<Справка> spravki, OperationType operation, Пакет packet)
        {
            XsbEntity xsbEntity = GetXsbEntityFull(node);
            int index;
            if (int.TryParse(xsbEntity.Name, out index))
            {
                if (xsbEntity.Items.Count > 0)
                {
                    spravki[index].Accept(new DeserializeUIVisitor(xsbEntity, packet, -1), index);
                }
            }
        }

        /// <summary>
        /// Builds one string per leaf and adds it to list. Names are joined with dots after the
        /// prefix: root "Пакет", child "0", leaf "ФИО" with value "X" and operation "1" gives
        /// path=Пакет.0.ФИО value="X" operation=1. Because path is passed by value, siblings do not
        /// share suffixes.
        /// </summary>
        internal static void GetValueResult(XsbEntity xsbEntity, string path, ref List<String> list, bool allrecord = true)
        {
            path += xsbEntity.Name;

            if (xsbEntity.Items.Count > 0)
            {
                foreach (XsbEntity xsbEntityItem in xsbEntity.Items)
                {
                    GetValueResult(xsbEntityItem, path + ".", ref list, allrecord);
                }
            }
            else
            {
                // With allrecord false, leaves without an operation attribute or with operation
                // "100" are skipped.
                if (allrecord || (xsbEntity.ElementAttributes.ContainsKey("operation") && xsbEntity.ElementAttributes["operation"] != "100"))
                {
                    path = path + " value=\"" + xsbEntity.Value + "\" operation=" + xsbEntity.ElementAttributes["operation"];

                    // The optional message attribute is appended after messageKey and closed with
                    // a quote.
                    if (xsbEntity.ElementAttributes.ContainsKey("message")) 
                    {
                        path = path + messageKey + xsbEntity.ElementAttributes["message"] + "\"";
                    }
                    
                    list.Add(path);
                }
            }
        }

        /// <summary>
        /// Only a root named as packetName is deserialized into the package, but the result strings
        /// are produced for any root.
        /// </summary>
        public static void SetValueEx(Node node, Пакет packet, OperationType operation, ref List<String> list, bool allrecord = true)
        {
            XsbEntity xsbEntity = GetXsbEntityFull(node);

            if (xsbEntity.Name == packetName)
            {
                packet.Accept(new DeserializeUIVisitor(xsbEntity, packet, -1), null);
            }

            GetValueResult(xsbEntity, "path=", ref list, allrecord);
        }

        /// <summary>
        /// Sets the attribute and recurses into the children only where the entity already has an
        /// "operation" attribute; the subtree under an entity without it is left unchanged.
        /// </summary>
        internal static void SetOperation(this XsbEntity xsbEntity, OperationType operationType)
        {
            if (xsbEntity.ElementAttributes.ContainsKey("operation"))
            {
                xsbEntity.ElementAttributes["operation"] = ((int)operationType).ToString();
                
                foreach (XsbEntity xsbEntityTmp in xsbEntity.Items)
                {
                    SetOperation(xsbEntityTmp, operationType);
                }
            }
        }
    }
}
