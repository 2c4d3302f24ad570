/*
 * Runs a background auto-save loop while the app is hosted in Electron. Every 10 seconds it checks
 * whether the auto-save deadline has passed and Program.startAutoSave is set. If so, and auto-save
 * is enabled in settings, it writes Program.package as a zip to a temporary path under the
 * person-controller lock and stores that path in settings. Errors in one pass are logged and the
 * loop continues.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Utils;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using dravatro.Models.System.ObjectModel.DataProcessing;

namespace dravatro.Services
{
    public class SchedulerService : IHostedService
    {
        private readonly ILogger<SchedulerService> _logger;

        public SchedulerService(ILogger<SchedulerService> logger)
        {
            _logger = logger;
        }

        public Task StartAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("StartAsync SchedulerService started.");
            if (ElectronNET.API.HybridSupport.IsElectronActive)
            {
                try
                {
                    // The call is not awaited: the loop runs on its own and StartAsync returns at
                    // once. This catch therefore sees only errors raised before the first await,
                    // and the loop is stopped through Program.stoppingSchedulerTokenSource.
                    SchedulerAsync(Program.stoppingSchedulerTokenSource.Token);
                    _logger.LogInformation("Запуск планировщика.");
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Ошибка запуска планировщика.");
                }
            }

            return Task.CompletedTask;
        }

        public Task StopAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("StopAsync SchedulerService started.");
            return Task.CompletedTask;
        }

        private async Task SchedulerAsync(CancellationToken stoppingToken)
        {
            DateTime autoSaveTime = DateTime.Now.AddSeconds(DravatroUtils.intervalAutoSave);

            while (!stoppingToken.IsCancellationRequested)
            {
                // The delay is outside the try, so cancelling during the delay ends the loop
                // through the delay's cancellation exception.
                await Task.Delay(10000, stoppingToken);
                try
                {
                    // Example: with a 60 s interval, a passed deadline is noticed at the next 10 s
                    // tick, so saves come 60 to 70 s apart. While startAutoSave is false the
                    // deadline stays put, so a save follows the first tick after it turns true.
                    if (DateTime.Now > autoSaveTime && Program.startAutoSave)
                    {
                        autoSaveTime = DateTime.Now.AddSeconds(DravatroUtils.intervalAutoSave);

                        if (Settings.Default.EnableAutoSave)
                        {
                            var autoSavePath = DravatroUtils.ToTemporalFile(DravatroUtils.packetPath);
                            lock (Controllers.PersonController.PersonControllerLockObject)
                            {
                                // Strips the file name to get the folder with its trailing
                                // separator, e.g. C:\t\a.zip gives C:\t\.
                                var folderName = autoSavePath.Substring(0, autoSavePath.Length - System.IO.Path.GetFileName(autoSavePath).Length);
                                if (!System.IO.Directory.Exists(folderName))
                                    System.IO.Directory.CreateDirectory(folderName);
                                var reviews = Utils.SavePacketToReviews(Program.package);

                                Utils.ValidatePackageIds(Program.package);
                                XsbUtils.SaveZipPackageToFile(
                                    autoSavePath,
                                    Program.package.Версия, Program.package.Программа, Program.package,
                                    reviews);

                                 Settings.Default.LastAutoSaveFile = autoSavePath;
                                 // IsTemporalFileName is true whenever DravatroUtils.saveStatus is
                                 // false.
                                 Settings.Default.IsTemporalFileName = !DravatroUtils.saveStatus; // флаг является ли файл автосохранения временным
                                 Settings.Default.Save();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "!!!Ошибка работы планировщика.");
                }
            }
        }
    }
}
