/*
 * Starts the desktop application and holds its process-wide state as public static fields. Main
 * turns off the watermark, records the process id, registers code-page encodings, builds the
 * version string and empties the preview folder, then builds and runs a generic host that serves
 * the ASP.NET Core app inside Electron with log4net logging. ElectronAppExit deletes the autosave
 * file and empties the preview folder before quitting Electron. ResetSaveStatus starts a new,
 * timestamped autosave path and clears the package's reviews. GetFilenameFromArgsAsync reads an
 * optional "filename" switch from the Electron command line.
 */
using AddressEngine;
using ElectronNET.API;
using ElectronNET.API.Entities;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Utils;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Log4Net.AspNetCore;
using dravatro.Models.System.ObjectModel.DataProcessing;
using System;
using System.Diagnostics;
using System.Text;
using Fenvovia.Reporting;
using System.Threading;
using Norrivio.Xsb.UtilsImport.Utils;
using System.IO;
using System.Threading.Tasks;

namespace dravatro
{
    public class Program
    {
        public static int SelectedDeclarationIndex = 0;
        public string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
        public static int maxLastFilesCount = 8;
        /// <summary>
        /// Жетон отмены для остановки автосохранения
        /// </summary>
        public static CancellationTokenSource stoppingSchedulerTokenSource = new CancellationTokenSource();
        public static bool firstProgram = true;
        public static bool checkFailSafe = false;
        public static string packetPath;
        public static string comparePacketPath;
        public static bool startAutoSave = false;
        /// <summary>
        /// Версия XSB пакетов, с которыми может работать приложение
        /// </summary>
        public static string packageVersion = "1.5";
        public static AddressDatabase AddressDB;
        public static string xml;
        /// <summary>
        /// Объект, отвечающий за отрисовку ОС
        /// 
        /// </summary>
        /// <remarks>Все объекты одинаковые что в предпросмотре что в печати</remarks>
        public static ImageSharpDeclarationControl dc;
        public static ClassifiersGlobalCache classifiersGlobalCache;
        public static bool DrawWatermark = true;
        public static string spaStaticFilesPath = "ClientApp/build";
        public static string spaStaticFilesPathFull = string.Empty;
        public static string appVersion;
        /// <summary>
        /// Объект ОС
        /// </summary>
        public static Пакет package;
        public static Пакет comparePackage;
        public static LoadReviews loadReviews;
        public static AddressSubstitutions addressSubstitutions;
        public static string inputFileName;

        /// <summary>
        /// Set once at the start of Main from the current process.
        /// </summary>
        public static int pidProcess;
        public static void Main(string[] args)
        {
            try
            {
                // Overrides the field's initial value of true, so the watermark is off for the
                // whole run unless other code sets it again.
                Program.DrawWatermark = false;
                pidProcess = Process.GetCurrentProcess().Id;
                // Without this provider, .NET Core resolves only a few built-in encodings, and
                // asking for a legacy Windows code page by name or number throws.
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                VersionApp versionApp = GetVersionApp();
                // Example: assembly version 3.0.2.1297 gives release "3.0.2" and build "1297", so
                // appVersion is "3.0.2.1297".
                appVersion = versionApp.release + "." + versionApp.build;
                // Removes preview output left by an earlier run before the host starts.
                ClearFolder(Norrivio.Xsb.UtilsImport.Utils.FileSystem.PreviewFolder);
                // Run blocks until the host shuts down.
                CreateHostBuilder(args).Build().Run();
            }
            catch(Exception ex)
            {
                // A startup failure is only written to the console; Main then returns normally.
                Console.WriteLine("!!!Error:" + Environment.NewLine + ex.Message + ex.StackTrace);
            }
        }

        public static IHostBuilder CreateHostBuilder(string[] args) =>
            Host.CreateDefaultBuilder(args)
            .ConfigureLogging((builder) =>
            {
                // Removing the default providers leaves log4net as the only sink, and the Trace
                // minimum passes every level on to it.
                builder.ClearProviders();
                builder.SetMinimumLevel(LogLevel.Trace);
                builder.AddLog4Net();
            })
            .ConfigureWebHostDefaults(webBuilder =>
            {
                // Lets the web host run under the Electron shell, using the process arguments;
                // Startup supplies services and the request pipeline.
                webBuilder.UseElectron(args);
                webBuilder.UseStartup<Startup>();
            })
            ;

        /// <summary>
        /// Обработка закрытия приложения
        /// </summary>
        /// <param name="logger"></param>
        public static void ElectronAppExit(ILogger logger)
        {
            logger.LogInformation("Выход из программы.");
            // If clearing the autosave file or the folder throws, the error is logged and
            // Electron.App.Quit is never reached.
            try
            {
                Settings.Default.ClearLastAutoSaveFile();
                ClearFolder(Norrivio.Xsb.UtilsImport.Utils.FileSystem.PreviewFolder);
                Electron.App.Quit();
            }
            catch (Exception ex)
            {
                logger.LogError($"!!!Error:{Environment.NewLine}{ex.Message}{Environment.NewLine}{ex.StackTrace}{Environment.NewLine}");
            }
        }

        /// <summary>
        /// Очистка содержимого папки
        /// </summary>
        /// <param name="folderPath"></param>
        public static void ClearFolder(string folderPath, ILogger? logger = null)
        {
            try
            {
                // A missing folder is a no-op; only its contents are removed, and the folder
                // itself stays.
                if (Directory.Exists(folderPath))
                {
                    DirectoryInfo directory = new DirectoryInfo(folderPath);
                    foreach (FileInfo file in directory.GetFiles()) file.Delete();
                    // Subfolders are deleted recursively. The first failing delete stops the loop,
                    // and it is logged only when a logger was passed.
                    foreach (DirectoryInfo subDirectory in directory.GetDirectories()) subDirectory.Delete(true);
                };
            }
            catch (Exception ex)
            {
                logger?.LogError($"!!!Error:{Environment.NewLine}{ex.Message}{Environment.NewLine}{ex.StackTrace}{Environment.NewLine}");
            }
        }

        /// <summary>
        /// Возвращает информацию о версии исполняемому сборщику.
        /// </summary>
        /// <returns></returns>
        public static VersionApp GetVersionApp()
        {
            // Both fields are assigned before the struct is returned, as definite assignment
            // requires.
            VersionApp versionApp;
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            // Revision is the fourth version component; the first three make up release.
            versionApp.build = version.Revision.ToString();
            versionApp.release = $"{version.Major}.{version.Minor}.{version.Build}";
            return versionApp;
        }

        /// <summary>
        /// пересоздает файл для автосохранения и сбрасывает информацию об его существовании
        /// </summary>
        public static void ResetSaveStatus()
        {
            // Deletes the previous autosave file before a new path is chosen.
            Settings.Default.ClearLastAutoSaveFile();
            // The new autosave path lies in a dravatro folder under the user's temp directory and is
            // stamped to the second, so resets within one second give the same path.
            DravatroUtils.packetPath = $"{Path.GetTempPath()}dravatro{Path.DirectorySeparatorChar}dravatro-{DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss")}.xsb";
            // Marks the new autosave as not yet saved. The next line needs package to be non-null,
            // or it throws.
            DravatroUtils.saveStatus = false;
            package.ClearReviews();
        }

        /// <summary>
        /// Проверяет наличие имени файла в параметрах запуска
        /// </summary>
        /// <returns></returns>
        public static async Task<string?> GetFilenameFromArgsAsync()
        {
            string parmName = "filename";
            if (await Electron.App.CommandLine.HasSwitchAsync(parmName))
            {
                // When the switch is absent, the method returns null and not an empty string.
                return await Electron.App.CommandLine.GetSwitchValueAsync(parmName);
            }
            return null;
        }
    }

    /// <summary>
    /// Версия сборки программы
    /// </summary>
    public struct VersionApp
    {
        public string release;
        public string build;

        /// <summary>
        /// This constructor gives empty strings only for new VersionApp(); default(VersionApp)
        /// still leaves both fields null.
        /// </summary>
        public VersionApp()
        {
            build = "";
            release = "";
        }
    }
}
