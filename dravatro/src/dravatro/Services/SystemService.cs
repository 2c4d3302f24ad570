/*
 * Sets up Electron-side services when the app runs inside Electron. It listens on the IPC channel
 * ch-system for window and exit commands, reloads the recent-files list from user settings, opens
 * the address database into Program.AddressDB and loads the address-name substitution file. Each
 * step has its own try/catch, so a failure is logged and the later steps still run. Outside
 * Electron, StartAsync only logs.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AddressEngine;
using ElectronNET.API;
using Norrivio.Xsb.Model;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using dravatro.Models.System.ObjectModel.DataProcessing;

namespace dravatro.Services
{
    public class SystemService : IHostedService
    {
        private readonly ILogger<SystemService> _logger;

        public SystemService(ILogger<SystemService> logger)
        {
            _logger = logger;
        }

        public Task StartAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("StartAsync SystemService started.");

            if (HybridSupport.IsElectronActive)
            {
                _logger.LogInformation("channel 'ch-system' listening.");
                ElectronNET.API.Electron.IpcMain.On("ch-system", (args) =>
                {
                    try
                    {
                        _logger.LogInformation($"channel 'ch-system' get: {args}");
                        var cmdStr = ((string)args);
                        // Commands act on the first browser window; if none exists, First throws
                        // and the catch below logs it. Unrecognised command strings do nothing.
                        var bWnd = ElectronNET.API.Electron.WindowManager.BrowserWindows.First();
                        if (cmdStr == "window-minimize")
                        {
                            bWnd.Minimize();
                        }
                        else if (cmdStr == "window-maximize")
                        {
                            // Leaves full-screen mode, in which the window is created, before
                            // maximizing.
                            bWnd.SetFullScreen(false);
                            bWnd.Maximize();
                        }
                        else if (cmdStr == "window-standard")
                        {
                            bWnd.Unmaximize();
                            // 1280 by 800 matches the initial width and height set in Startup's
                            // ElectronBootstrap.
                            bWnd.SetSize(1280, 800);
                            bWnd.Center();
                        }
                        else if (cmdStr == "program-close")
                        {
                            Program.ElectronAppExit(_logger);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, "!!!Ошибка закрытия программы");
                    }
                });

                try
                {
                    var userConfigPath = Settings.Default.GetUserConfigPath();
                    _logger.LogInformation($"user.config path: '{userConfigPath}'.");
                    // Passes Program.maxLastFilesCount as the number of recent files to read; the
                    // config path is logged first so the user settings file can be located.
                    Settings.Default.GetLastOpenedFiles(Program.maxLastFilesCount);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "!!!Ошибка обновления списка последних открытых файлов.");
                }

                try
                {
                    // If this throws (the log message expects a repeated launch), this call leaves
                    // Program.AddressDB unassigned.
                    Program.AddressDB = new AddressDatabase(null, true);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Ошибка подключения AddressDB. Вероятно, повторный запуск программы.");
                }

                try
                {
                    // Built with the platform's directory separator, giving
                    // Properties\AddressAdjustment.xml on Windows.
                    AddressSubstitutions.Instance($"Properties{Path.DirectorySeparatorChar}AddressAdjustment.xml");
                    _logger.LogInformation("Файл замен наименований адресных объектов установлен из ресурсов приложения dravatro");
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Ошибка чтения файла замен названий адресных объектов");
                }
            }

            return Task.CompletedTask;
        }

        public Task StopAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("StopAsync SystemService started.");
            return Task.CompletedTask;
        }
    }
}
