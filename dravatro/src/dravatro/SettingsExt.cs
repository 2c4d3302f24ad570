using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using Norrivio.Xsb.Utils;

namespace dravatro
{
    /// <summary>
    /// Набор функций расширения для объекта настроек приложения
    /// </summary>
    static class SettingsExt
    {
        /// <summary>
        /// Выдает путь к конфигурационному файлу с настройками текущего пользователя
        /// </summary>
        public static string GetUserConfigPath(this Settings setting)
        {
            try
            {
                return System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
            }
            catch (System.Configuration.ConfigurationException ex)
            {
                // An unreadable config raises ConfigurationException; its Filename still gives the
                // caller the path of that file.
                return ex.Filename;
            }
        }

        /// <summary>
        /// Выдает список ранее загруженных файлов
        /// Список формируется по содержимому файлов настроек всех пользователей
        /// Старые файлы настроек удаляются вместе с их папками
        /// </summary>
        /// <param name="setting"></param>
        public static void GetLastOpenedFiles(this Settings setting, int maxCount = 0)
        {
            // A missing collection is created so the Count checks below never meet null.
            if (setting.LastFiles == null) setting.LastFiles = new StringCollection();
            List<string> resultLastFiles = new List<string>();
            List<string> resultLastAutoSaveFile = new List<string>();
            //имя пространства приложения
            string appNamespace = typeof(Settings).Namespace;
            //-----------------------------------------------------------
            //путь к конфигурационному файлу текущего пользователя
            string userConfigPath = setting.GetUserConfigPath();
            //------------------------------------------------------------
            //папка хранения конфигов всех пользователей
            string appDataAppPath = Directory.GetParent(userConfigPath).FullName;
            // Climbs from the version folder past the per-build folder, so the search below covers
            // the configs of every installed build.
            appDataAppPath = Directory.GetParent(appDataAppPath).FullName;
            appDataAppPath = Directory.GetParent(appDataAppPath).FullName;
            //Assemblys - подразумевается что папки всех версий конфигов имеют снтаксис Папка.Папка.
            //пример Assemblys - это часть пути: \BK\БК\Assemblys\БК\БК\1.0.0.0_Url_2r0acvof352ms5v24frsn2w1ntlxqlfe...
            if (Directory.Exists(appDataAppPath))
            {
                //раскладываем в 1 список все существующие файлы конфигурации учитывая что весь буффер удалится при сохранении
                List<string> existsUserConfigurationsFiles = Directory.GetFiles(appDataAppPath, "user.config", SearchOption.AllDirectories).ToList()
                    .OrderByDescending(i=>File.GetLastWriteTime(i)) //сортируем по последнему изменению файла, самые новые - сверху
                    .Where(i=>i.ToLower() != userConfigPath.ToLower()) //исключаем собственный файл конфигурации
                .ToList();
                //если до обновления был то, что был открыт файл ПИ, то последние ФА будут в конфигах
                if (setting.LastFiles.Count == 0)
                {
                    // Configs are ordered newest first, so the autosave comes from the most recent
                    // one and its recent files come first in the merged list.
                    foreach (var conf in existsUserConfigurationsFiles)
                    {
                        if (maxCount > 0 && resultLastFiles.Count >= maxCount) break;
                        //словарь параметров
                        XmlDocument xmlDocument1 = new XmlDocument();
                        xmlDocument1.Load(conf);
                        //последний автосейв
                        XmlNode nodeAutoSave = xmlDocument1.SelectSingleNode("configuration/userSettings/" + appNamespace + ".Settings/setting[@name=\"LastAutoSaveFile\"]/value");
                        if (nodeAutoSave != null)
                        {
                            // берем только первое найденное автосохранение
                            if (resultLastAutoSaveFile.Count == 0 && !resultLastAutoSaveFile.Contains(nodeAutoSave.InnerText)) {
                                resultLastAutoSaveFile.Add(nodeAutoSave.InnerText);
                            }
                        }
                        //последние ФА
                        XmlNodeList nodeList1 = xmlDocument1.SelectNodes("configuration/userSettings/" + appNamespace + ".Settings/setting[@name=\"LastFiles\"]/value/ArrayOfString/string");
                        if (nodeList1 != null)
                        {
                            var lastFiles = nodeList1.OfType<XmlNode>().Select(i => new { Name = i.InnerText });
                            foreach (var item in lastFiles)
                            {
                                // Paths found in several configs are added once; with maxCount
                                // above zero, collection stops at that limit.
                                if (maxCount > 0 && resultLastFiles.Count >= maxCount) continue;
                                if (!resultLastFiles.Contains(item.Name)) resultLastFiles.Add(item.Name);
                                if (maxCount > 0 && resultLastFiles.Count >= maxCount) break;
                            }
                        }
                    }
                    //добавляем найденные файлы в конфиг
                    if (resultLastFiles.Count > 0) setting.LastFiles.AddRange(resultLastFiles.ToArray());
                    //восстанавливаем автосохранение (достаем одно из предыдущих самое новое)
                    if (resultLastAutoSaveFile.Count > 0)
                    {
                        setting.LastAutoSaveFile = resultLastAutoSaveFile[0];
                    }
                    else
                    {
                        // With no autosave in older configs, the setting is nulled and the next
                        // file name is treated as temporary.
                        setting.LastAutoSaveFile = null;
                        setting.IsTemporalFileName = true;
                    }
                }
                //удаляем старые ФА и ФК
                foreach (var item in existsUserConfigurationsFiles)
                {
                    // Removes the folder two levels above each older user.config, which holds all
                    // of its version folders. Several configs can share that folder, so
                    // File.Exists skips the ones already deleted with it.
                    if (File.Exists(item)) Directory.Delete(Directory.GetParent(Directory.GetParent(item).FullName).FullName, true);
                }
            }
            // Persists the merged list before the older-format fallback, which runs only if the
            // list is still empty.
            setting.Save();
            //для обратной совместимости достаем старый формат последних ФА из старой папки
            if (setting.LastFiles.Count == 0) setting.GetLastOpenedFilesOldVersion(maxCount);

        }

        /// <summary>
        /// Перенос списка последних ФА из конфигурации старого формата
        /// </summary>
        public static void GetLastOpenedFilesOldVersion(this Settings setting, int maxCount = 0)
        {
            if (setting.LastFiles == null) setting.LastFiles = new StringCollection();
            if (setting.LastFiles.Count == 0)
            {
                //получаем путь к последнему переносимомх из старого формата содержимому конфига
                string resultFileDepricated = String.Empty;
                List<string> resultLastFiles = new List<string>();
                // When LOCALAPPDATA is unset, the older per-profile location under USERPROFILE is
                // tried instead.
                string appDataLocalPath = System.Environment.GetEnvironmentVariable("LOCALAPPDATA");
                if (string.IsNullOrEmpty(appDataLocalPath))
                {
                    appDataLocalPath = System.Environment.GetEnvironmentVariable("USERPROFILE");
                    if (!string.IsNullOrEmpty(appDataLocalPath))
                    {
                        appDataLocalPath = Path.Combine(appDataLocalPath, @"Local Settings\Application Data");
                    }
                }
                if (Directory.Exists(appDataLocalPath))
                {
                    //папка хранения конфигов всех пользователей до версии 3.0.2.1297
                    List<string> appDataLocalPathLists = new List<string>();
                    foreach (string parent in Directory.GetDirectories(appDataLocalPath, "НПП*.*", SearchOption.TopDirectoryOnly).Union(Directory.GetDirectories(appDataLocalPath, "ФСО*.*", SearchOption.TopDirectoryOnly)))
                    {
                        foreach (var dir in Directory.GetDirectories(parent, "БК*.*", SearchOption.TopDirectoryOnly))
                        {
                            appDataLocalPathLists.Add(dir);
                        }
                    }
                    foreach (string appDataLocalPathList in appDataLocalPathLists)
                    {
                        // Only the single newest user.config across all matched folders is read.
                        foreach (var conf in Directory.GetFiles(appDataLocalPathList, "user.config", SearchOption.AllDirectories).ToList())
                        {
                            if (File.Exists(conf))
                            {
                                if (string.IsNullOrEmpty(resultFileDepricated))
                                {
                                    resultFileDepricated = conf;
                                }
                                else
                                {
                                    if (File.GetLastWriteTime(resultFileDepricated) < File.GetLastWriteTime(conf))
                                    {
                                        resultFileDepricated = conf;
                                    }
                                }
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(resultFileDepricated))
                {
                    XmlDocument xmlDocument1 = new XmlDocument();
                    xmlDocument1.Load(resultFileDepricated);
                    XmlNodeList nodeList1 = xmlDocument1.SelectNodes("configuration/userSettings/БК.Properties.Settings/setting[@name=\"ПоследниеФайлы\"]/value/ArrayOfString/string");
                    if (nodeList1 != null)
                    {
                        // Entries whose files no longer exist are dropped, then at most maxCount
                        // are kept in their stored order.
                        var lastFiles = nodeList1.OfType<XmlNode>().Where(i => File.Exists(i.InnerText)).Select(i => i.InnerText);
                        resultLastFiles = (maxCount > 0 ? lastFiles.Take(maxCount) : lastFiles).ToList();
                    }
                }
                if (resultLastFiles.Count > 0)
                {
                    setting.LastFiles.AddRange(resultLastFiles.ToArray());
                }
            }
            setting.Save();

        }

        /// <summary>
        /// Обновление списка последних ФА с учетом нового ФА 
        /// Автосохранение автоматичекски зарегистировано как последний ФА
        /// В последнем ФА нет файла автосохранения
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="filename"></param>
        public static void UpdateLastOpenedFiles(this Settings setting, string filename, int maxCount = 0)
        {
            if (setting.LastFiles != null)
            {
                //если есть файл, удаляем его из списка
                if (setting.LastFiles.Contains(filename))setting.LastFiles.Remove(filename);
            }
            else setting.LastFiles = new StringCollection();
            //вставляем файл вначало
            setting.LastFiles.Insert(0, filename);
            // Zero means no limit. Example: list a, b, c with maxCount 2; opening c gives c, a.
            if (maxCount > 0)
            {
                if (setting.LastFiles.Count > maxCount)
                {
                    //уменьшаем количество не более указанного в конфигурации программы количества
                    for (int i = setting.LastFiles.Count - 1; i >= maxCount; i--) setting.LastFiles.RemoveAt(i);
                }
            }
            // The reverse of ClearLastAutoSaveFile, which sets this flag back to true.
            setting.IsTemporalFileName = false;
            // When called on Settings.Default, this lock is shared with ClearLastAutoSaveFile, so
            // this save cannot run during that file deletion.
            lock (setting)
            {
                setting.Save();
            }
        }

        /// <summary>
        /// удаляет файл автосохранения, обнуляет информацию об имени последнего файла автосохранения в настройках
        /// </summary>
        /// <param name="settings"></param>
        public static void ClearLastAutoSaveFile(this Settings settings)
        {
            // File.Exists returns false for null or empty, so a cleared setting is skipped.
            if (File.Exists(settings.LastAutoSaveFile))
            {
                lock (settings)
                {
                    File.Delete(settings.LastAutoSaveFile);
                }
            }
            // Runs even when no file existed, leaving the settings in the cleared state.
            settings.LastAutoSaveFile = null;
            settings.IsTemporalFileName = true;
            settings.Save();
        }

        /// <summary>
        /// Brush settings are stored as text; a non-numeric value or one outside 0–255 yields 0,
        /// e.g. "80" gives 80 but "300" gives 0.
        /// </summary>
        public static byte NameBrushByte()
        {
            if (byte.TryParse(Settings.Default.NameBrush.ToString(), out var i))
            {
                return i;
            }
            return 0;
        }
        public static byte EAN13DigitsBrushByte()
        {
            if (byte.TryParse(Settings.Default.EAN13DigitsBrush.ToString(), out var i))
            {
                return i;
            }
            return 0;
        }
        public static byte DateAndVerBrushByte()
        {
            if (byte.TryParse(Settings.Default.DateAndVerBrush.ToString(), out var i))
            {
                return i;
            }
            return 0;
        }
    }
}
