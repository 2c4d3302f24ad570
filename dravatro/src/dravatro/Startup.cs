/*
 * Configures the ASP.NET Core host that serves the React client and, inside Electron, opens the
 * desktop window. ConfigureServices registers SPA static files, MVC with Newtonsoft JSON, and the
 * SystemService and SchedulerService hosted services. Configure builds the request pipeline,
 * records the SPA root folder, starts ElectronBootstrap and creates
 * Program.classifiersGlobalCache. ElectronBootstrap creates a hidden window, takes the
 * single-instance lock, and lets a first instance on Windows check for an update. It then reads
 * the input file name and shows the window when it is ready, reading classifier files at that
 * point.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ObjectModel.DataProcessing;
using System.Threading;
using System.Xml;
using AddressEngine;
using ElectronNET.API;
using ElectronNET.API.Entities;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Utils;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.SpaServices.ReactDevelopmentServer;
using Microsoft.AspNetCore.SpaServices.StaticFiles;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using dravatro.Models.System.ObjectModel.DataProcessing;
using dravatro.Services;

namespace dravatro
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        // This method gets called by the runtime. Use this method to add services to the container.
        public void ConfigureServices(IServiceCollection services)
        {
            services.AddSpaStaticFiles(configuration => { configuration.RootPath = Program.spaStaticFilesPath; });

            services.AddElectron();
            services.AddControllersWithViews();
            services.AddMvc().AddControllersAsServices();

            // Both services start with the host, in this order; each does its work only when
            // Electron is active.
            services.AddHostedService<SystemService>();
            services.AddHostedService<SchedulerService>();

            // Null properties are left out of JSON responses, so the client sees them as absent
            // rather than as null.
            // Strings left out of a query or body stay null instead of failing validation (the code
            // checks them itself, e.g. an optional {nameFilter?} or static-file without a name).
            services.AddControllers(options => options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true).AddNewtonsoftJson(options =>
            {
                options.SerializerSettings.NullValueHandling = NullValueHandling.Ignore;
            });
        }

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env, ILogger<Startup> logger)
        {
            logger.LogInformation("Configure called");
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else
            {
                app.UseExceptionHandler("/Error");

                app.UseHsts();
            }

            // Static files are matched before routing, so controller routes see only requests that
            // match no file, and UseSpa at the end acts as the fallback.
            app.UseHttpsRedirection();
            app.UseStaticFiles();
            app.UseSpaStaticFiles();
            // Keeps the absolute root of the SPA file provider. It is null when no
            // ISpaStaticFileProvider is registered, and the cast expects a physical provider.
            Program.spaStaticFilesPathFull = ((PhysicalFileProvider)(app.ApplicationServices.GetService(typeof(ISpaStaticFileProvider)) as ISpaStaticFileProvider)?.FileProvider)?.Root;

            app.UseRouting();

            app.UseEndpoints(endpoints =>
            {
                // Example: /X/Y/3 goes to controller X, action Y with id 3, and /X alone goes to
                // X's Index action.
                endpoints.MapControllerRoute("default", "{controller}/{action=Index}/{id?}");
            });

            app.UseSpa(spa =>
            {
                spa.Options.SourcePath = "ClientApp";

                if (env.IsDevelopment())
                {
                    // In development, requests left unhandled are proxied to the React dev server
                    // started by the npm script start.
                    spa.UseReactDevelopmentServer(npmScript: "start");
                }
            });

            if (HybridSupport.IsElectronActive)
            {
                // ElectronBootstrap is async void and not awaited, so Configure resumes at its
                // first await and creates the cache below without waiting for the window.
                ElectronBootstrap(env, logger);
            }

            Program.classifiersGlobalCache = new ClassifiersGlobalCache();
        }

        private string getPreloadPath()
        {
            // The folder three levels above the base directory is taken as the project folder,
            // whose ClientApp/public holds the preload script used in development.
            var pp = Path.Join(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..\\..\\..\\")), "ClientApp", "public", "electron-preload.js");
            return pp;
        }

        private async void ElectronBootstrap(IWebHostEnvironment env, ILogger<Startup> logger)
        {
            var Debug = false;
            // The window is created hidden and frameless: OnReadyToShow shows it, and window
            // controls arrive through the ch-system channel handled in SystemService.
            var browserWindow = await Electron.WindowManager.CreateWindowAsync(new BrowserWindowOptions
            {
                Fullscreen = true,
                Minimizable = true,
                Closable = true,
                FullscreenWindowTitle = true,
                Width = 1280,
                Height = 800,
                Show = false,
                Frame = false,
                WebPreferences = new WebPreferences()
                {
                    ContextIsolation = true,
                    Sandbox = env.IsDevelopment(),
                    DevTools = env.IsDevelopment() | Debug,
                    NodeIntegration = false,
                    EnableRemoteModule = false,
                    Preload = env.IsDevelopment()
                        ? getPreloadPath()
                        : Path.Join(AppDomain.CurrentDomain.BaseDirectory, "ClientApp", "build", "electron-preload.js")
                }
            }, "http://localhost");

            // The second-instance callback is empty, so a later launch does not notify this one;
            // the result tells whether this process holds the lock.
            Program.firstProgram = await ElectronNET.API.Electron.App.RequestSingleInstanceLockAsync((args, directory) => { },
                new CancellationToken(false));

            // A second instance only logs and pins its window on top here; it never reaches the
            // update check.
            if (!Program.firstProgram)
            {
                logger.LogInformation("Запуск второго экземпляра программы. Выход из программы.");
                browserWindow.SetAlwaysOnTop(true);
            }
            else
            {
                logger.LogInformation("Запуск первого экземпляра программы.");
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    logger.LogInformation("Режим обновления включен.");
                    // If an update is launched, the process exits inside this call and the code
                    // below does not run.
                    UpdateVersion(logger);
                }
            }

            Program.inputFileName = await Program.GetFilenameFromArgsAsync();
            if (!string.IsNullOrWhiteSpace(Program.inputFileName))
            {
                logger.LogInformation("входной параметр --filename:  " + Program.inputFileName);
            }

            // Clears the session cache so files from an earlier client build are not reused.
            await browserWindow.WebContents.Session.ClearCacheAsync();

            // Classifier files are read on this event, after the window is shown, not during
            // startup.
            browserWindow.OnReadyToShow += () =>
            {
                browserWindow.Show();
                logger.LogInformation("Старт считывания файлов классификатора");
                new ClassifiersKeeper(logger).Init();
                logger.LogInformation("Завершение считывания файлов классификатора");
            };
            browserWindow.SetTitle("Справки БК");
            browserWindow.RemoveMenu();
            browserWindow.Focus();
            // Debug is fixed to false above, so dev tools open only in development.
            if (env.IsDevelopment() | Debug)
            {
                browserWindow.WebContents.OpenDevTools();
            }
        }

        private bool UpdateVersion(ILogger<Startup> _logger) // false - не обновляем
        {
            // Nothing happens unless Updater.exe sits in the configured update folder; every path
            // that does not launch the updater returns false.
            if (File.Exists(Settings.Default.UpdatePath + @"\Updater.exe"))
            {
                var nowDate = DateTime.Now;
                // The time stamp is saved before versions are compared, so any check, even one
                // that finds no update, blocks the next for 60 s. For example, a last check at
                // 10:00:00 and a launch at 10:00:45 skips the check until 10:01:00.
                if (nowDate.Subtract(Settings.Default.UpdateDate).TotalSeconds > 60) // раз в 1 минуту  
                {
                    Settings.Default.UpdateDate = DateTime.Now;
                    Settings.Default.Save();
                    // The install folder is three parent steps above the base directory.
                    var appPath = Directory.GetParent(Directory.GetParent(Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).FullName).FullName).FullName;
                    var localUpdateFile = appPath + @"\update.xml";
                    var localVer = GetVersion(localUpdateFile);
                    var updateVer = GetVersion(Settings.Default.UpdatePath + @"\update.xml");
                    // Any difference counts, not only a newer version. For example, a missing
                    // local update.xml gives an empty local version, so any published version
                    // triggers an update.
                    if (updateVer != "" && localVer != updateVer)
                    {
                        // Every Updater.* file is copied over the install folder's copies before
                        // the updater starts.
                        var fileNames = Directory.GetFiles(Settings.Default.UpdatePath, "Updater.*", SearchOption.TopDirectoryOnly)
                            .Select(filefull => Path.GetFileName(filefull)).ToList();
                        for (int i = 0; i < fileNames.Count; i++)
                        {
                            File.Copy(Settings.Default.UpdatePath + @"\" + fileNames[i], appPath + @"\" + fileNames[i], true);
                        }

                        var fileUpdater = appPath + @"\Updater.exe";
                        if (File.Exists(fileUpdater))
                        {
                            // The updater gets the update folder, with spaces written as %20 to
                            // keep it one argument, followed by this process's id.
                            _logger.LogInformation($"Запускаем обновление: {fileUpdater} {Settings.Default.UpdatePath.Replace(" ", "%20")} {Program.pidProcess}");
                            ProcessStartInfo procInfo = new ProcessStartInfo(fileUpdater)
                            {
                                UseShellExecute = true,
                                Arguments = $"{Settings.Default.UpdatePath.Replace(" ", "%20")} {Program.pidProcess}"
                            };
                            Process.Start(procInfo);

                            Program.ElectronAppExit(_logger);
                            Environment.Exit(0);
                            return true;
                        }
                    }
                }
                else
                {
                    _logger.LogInformation("Обновление программы пропущено. Следующее обновление возможно после: " + Settings.Default.UpdateDate.AddMinutes(1).ToString("dd.MM.yyyy HH:mm:ss"));
                }
            }

            return false;
        }

        private string GetVersion(string _file)
        {
            if (File.Exists(_file))
            {
                XmlDocument docup = new XmlDocument();
                docup.Load(_file);
                // Reads the text of the first Ver element. A file that is not valid XML, or lacks
                // a Ver element with text, throws here; a missing file gives an empty string.
                string ver = docup.GetElementsByTagName("Ver")[0].FirstChild.Value;
                return ver;
            }

            return "";
        }
    }
}
