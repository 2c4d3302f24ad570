/*
 * Serves the preview and printing endpoints for declarations held in the shared Program.package.
 * Each declaration is rendered through a cached ImageSharpDeclarationControl kept in Program.dc.
 * Every action that touches a declaration goes through performOperationOnDeclaration, which
 * refuses work while a print task is running, takes the static one-slot Semaphore and dispatches
 * to page count, page image or printing. GetDc rebuilds the control only when something that
 * affects rendering has changed, so a page count request sets Program.SelectedDeclarationIndex for
 * the page requests that follow. Each branch releases the semaphore itself; for printing that
 * happens on a background task when the job finishes.
 */
using Microsoft.AspNetCore.Mvc;
using System.Drawing;
using System.Drawing.Printing;
using Fenvovia;
using Fenvovia.Reporting;
using dravatro.Common;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Utils;
using Norrivio.Xsb.UtilsImport.Utils;
using Microsoft.Extensions.Configuration;
using System.Security.Principal;

namespace dravatro.Controllers
{
    [ApiController]
    [Route("/api/v1/printing")]
    public class PrintingController : Controller
    {
        private readonly ILogger<PrintingController> _logger;
        /// <summary>
        /// Static, so one slot is shared by every controller instance and request, serialising work
        /// on the shared Program.dc and Program state. It is taken in performOperationOnDeclaration
        /// and released in the finally blocks of getPageContent, getPageCount and
        /// PrintDeclarations.
        /// </summary>
        public static SemaphoreSlim Semaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Carries the arguments of any operation; only the members read by the chosen
        /// OperationType are filled.
        /// </summary>
        private class ParametersObject
        {
            public OperationType OperationType { get; set; }
            /// <summary>
            /// 1-based page number, checked against 1..PagesCount in getPageContent.
            /// </summary>
            public int PageId { get; set; }
            /// <summary>
            /// 0-based index into Program.package.Справки; log messages show it plus one.
            /// </summary>
            public int SelectedDeclarationIndex { get; set; }
            public bool printAllDeclarations { get; set; }
            public bool printAddress { get; set; }

            public string printerName { get; set; }
            public bool printRange { get; set; }
            public int fromPage { get; set; }
            public int toPage { get; set; }
        }

        private enum OperationType
        {
            getPageCount,
            getPageContent,
            printDeclaration,
        }

        public PrintingController(ILogger<PrintingController> logger)
        {
            _logger = logger;
        }

        [HttpGet]
        [Route("page/{id:int}/{printAddress:bool}")]
        public IActionResult GetPageContent(int id, bool printAddress)
        {
            _logger.LogInformation($"Get запрос /api/v1/printing/page/{{id:int}}/{{printAddress:bool}}; страница: {id}; печать адресов: {printAddress}");
            // No declaration index is passed, so the page comes from whichever declaration an
            // earlier page count or print request left selected.
            return performOperationOnDeclaration(new ParametersObject
            {
                OperationType = OperationType.getPageContent,
                PageId = id,
                printAddress = printAddress,
            });
        }


        [HttpGet]
        [Route("page/semaphore/free")]
        public IActionResult GetSemaphoreFree()
        {
            // True when no print task is running, sent as the text "True" or "False"; it looks
            // only at DeclarationPrintingTask, not at whether a preview request holds the
            // semaphore.
            return Json($"{!DeclarationPrintingTaskIsNotCompleted()}");
        }

        [HttpGet]
        [Route("page/count/{id:int}/{printAddress:bool}")]
        public IActionResult GetPageIdCount(int id, bool printAddress)
        {
            try
            {
                _logger.LogInformation($"Get запрос /api/v1/printing/page/count/{{id:int}}/{{printAddress:bool}}; справка: {id + 1}; печать адресов: {printAddress}");
                return performOperationOnDeclaration(new ParametersObject
                {
                    OperationType = OperationType.getPageCount,
                    SelectedDeclarationIndex = id,
                    printAddress = printAddress,
                });
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"Ошибка получения количества страниц. Справка: {id + 1}");
                Response.StatusCode = StatusCodes.Status500InternalServerError;
                
                // A DeclarationPrintingException is reported with its own details whether it was
                // thrown directly or wrapped one level deep; anything else is reported as a
                // generic error. An invalid index thrown by getPageCount ends up here, after that
                // method's finally block has already released the semaphore.
                var errorResponse = ex is DeclarationPrintingException castedException
                    ? new PageCountErrorResponse(castedException)
                    : ex.InnerException is DeclarationPrintingException innerException
                        ? new PageCountErrorResponse(innerException)
                        : new PageCountErrorResponse(ex);
                
                return Json(errorResponse);
            }
        }

        [HttpGet]
        [Route("printers")]
        public IActionResult GetListOfPrinters()
        {
            _logger.LogInformation("Get запрос /api/v1/printing/printers.");
            var ret = new PrintersInfo();
            // Each installed printer name is passed as both constructor arguments of the list
            // item.
            foreach (var printer in PrinterSettings.InstalledPrinters)
            {
                ret.listOfPrinters.Add(new PrinterListViewItem(printer.ToString(), printer.ToString()));
            }

            // A fresh PrinterSettings refers to the system default printer, so its name marks the
            // preselected entry.
            ret.defaultPrinter = new PrinterSettings().PrinterName;
            return Json(ret);
        }

        [HttpPost]
        [Route("print")]
        public IActionResult doPrint([FromBody] PrintingParameters printingParameters)
        {
            try
            {
                _logger.LogInformation("Post запрос /api/v1/printing/print.");
                _logger.LogInformation($"Отправка на печать:{Environment.NewLine}" +
                    $"OperationType = {OperationType.printDeclaration}{Environment.NewLine}" +
                    $"printAllDeclarations = {printingParameters.printAllDeclarations}{Environment.NewLine}" +
                    $"printerName = {printingParameters.printerName}{Environment.NewLine}" +
                    $"printAddress = {printingParameters.printAddress}{Environment.NewLine}" +
                    $"printRange = {printingParameters.printRange}{Environment.NewLine}" +
                    $"fromPage = {printingParameters.fromPage}{Environment.NewLine}" +
                    $"toPage = {printingParameters.toPage}{Environment.NewLine}");
                // Returns as soon as the background print task has been started; its completion is
                // only visible through GetSemaphoreFree.
                return performOperationOnDeclaration(new ParametersObject
                {
                    OperationType = OperationType.printDeclaration,
                    printAllDeclarations = printingParameters.printAllDeclarations,
                    printerName = printingParameters.printerName,
                    printAddress = printingParameters.printAddress,
                    printRange = printingParameters.printRange,
                    fromPage = printingParameters.fromPage,
                    toPage = printingParameters.toPage
                });
            }
            catch (Exception exc)
            {
                _logger.LogError(exc, "!!!Ошибка печати.");
                // Failures here are logged and answered with an empty body and the default status.
                return Content("");
            }
        }

        /// <summary>
        /// Ensures Program.dc renders the selected declaration with the given address flag, reusing
        /// the cached control when nothing has changed. It reads and replaces shared Program state,
        /// so callers hold the semaphore.
        /// </summary>
        private void GetDc(bool printAddress)
        {
            // The package is prepared first so that the XML taken below, and compared with the
            // cached copy, is in its prepared form.
            if (Norrivio.Xsb.Utils.Utils.CheckIfPreparePacketIsRequired(Program.package))
            {
                DravatroUtils.PreparePacket(Program.package);
            }

            string xmlNew = Program.package.GetXmlOld().ToString();
            // Cache check: the control is reused only if the package XML text, the selected index,
            // the address flag and all three user colours match what it was built with; a change
            // in any one forces a full rebuild.
            if (Program.dc != null && Program.xml == xmlNew && Program.dc.SelectedDeclarationIndex == Program.SelectedDeclarationIndex && Program.dc?.PrintAddress == printAddress
                && Program.dc?.UserColor1 == SettingsExt.NameBrushByte() && Program.dc?.UserColor2 == SettingsExt.DateAndVerBrushByte() && Program.dc?.UserColor3 == SettingsExt.EAN13DigitsBrushByte()) return;

            try
            {
                Program.package.Справки[Program.SelectedDeclarationIndex].updateModificationDateTime(false);

                _logger.LogInformation(string.Format($"Генерация справки. справка: {Program.SelectedDeclarationIndex+1}; печать адресов: {printAddress}"));

                Program.xml = xmlNew;
                EncoderSettings.Use(new ImageSharpEncoderSettings());
                Program.dc = new ImageSharpDeclarationControl(printAddress, FileSystem.PreviewFolder, SettingsExt.NameBrushByte(), SettingsExt.DateAndVerBrushByte(), SettingsExt.EAN13DigitsBrushByte(), Program.GetVersionApp().release);
                Program.dc.DrawWatermark = Program.DrawWatermark;
                Program.dc.LoadFromXsbModel(Program.package);
                // The index is stored on the control so the cache check above can tell which
                // declaration it holds.
                Program.dc.SelectedDeclarationIndex = Program.SelectedDeclarationIndex;
                // Preview files left by the earlier control are removed once the new one has
                // loaded the package.
                FileSystem.ClearFolder(FileSystem.PreviewFolder);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"!!!Ошибка получения справки. справка {Program.SelectedDeclarationIndex + 1}; печать адресов: {printAddress}");
                // Program.xml was already replaced above, so clearing the control keeps a leftover
                // control from passing the cache check for XML it was never built from.
                Program.dc = null;
                throw ex;
            }
        }

        /// <summary>
        /// Returns the PNG of the 1-based page from the cached control, or an empty body when the
        /// index is outside 1..PagesCount; with 3 pages, both 0 and 4 give empty content.
        /// </summary>
        private IActionResult getPageContent(int index, bool printAddress)
        {
            try
            {
                GetDc(printAddress);
            
                
                if (Program.dc != null)
                {
                    if (index >= 1 && index <= Program.dc.PagesCount)
                    {
                        _logger.LogInformation(string.Format($"Генерация страницы. страница: {index}; печать адресов: {printAddress}; время {Program.dc?.DeclarationControlCreationDateTime.ToString("dd.MM.yyyy hh.mm.ss")}"));
                        return File(Program.dc.GetPage(index), "image/png");
                    }
                    else
                    {
                        _logger.LogInformation(string.Format($"!!!Ошибка генерации страницы. страница: {index}; печать адресов: {printAddress}."));
                        return Content("");
                    }
                }
                
                return Content("");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, string.Format($"!!!Ошибка получения страницы. страница: {index}; печать адресов: {printAddress}."));
                Response.StatusCode = StatusCodes.Status500InternalServerError;
                // InvalidOperationException and DeclarationPrintingException are rewrapped as a
                // DeclarationPrintingException with the same message, so the client gets the
                // declaration-specific error form; other exceptions are reported generically.
                var errorResponse = ex is InvalidOperationException or DeclarationPrintingException 
                    ? new PageCountErrorResponse(new DeclarationPrintingException(ex.Message, ex)) 
                    : new PageCountErrorResponse(ex);
                return Json(errorResponse);
            }
            finally
            {
                // Runs on every exit path, including the error response, balancing the Wait in
                // performOperationOnDeclaration.
                Semaphore.Release();
                _logger.LogDebug("Semaphore has been released by page content generator");
            }
        }

        /// <summary>
        /// Selects the declaration at the 0-based index, builds or reuses its control and returns
        /// the page count as plain text. An index outside 0..Count-1 clears Program.dc and throws,
        /// and GetPageIdCount turns that into a 500 response.
        /// </summary>
        private IActionResult getPageCount(int selectedDeclarationIndex, bool printAddress)
        {
            try
            {
                if (selectedDeclarationIndex >= 0 && selectedDeclarationIndex < Program.package.Справки.Count)
                {
                    // Set before GetDc, which reads the selected index both in its cache check and
                    // when building the control.
                    Program.SelectedDeclarationIndex = selectedDeclarationIndex;
                    GetDc(printAddress);
                    if (Program.dc != null)
                    {
                        int pageCount = Program.dc.PagesCount;

                        _logger.LogInformation(string.Format($"Количество страниц справки: {Program.dc.PagesCount}; справка: {selectedDeclarationIndex + 1}; печать адресов: {printAddress}; время: {Program.dc?.DeclarationControlCreationDateTime.ToString("dd.MM.yyyy hh.mm.ss")}"));

                        return Content(string.Format($"{pageCount}"));
                    }
                    else
                    {
                        _logger.LogError(string.Format($"!!!Ошибка получения количества страниц. Графический контекст не инициализирован. справка: {selectedDeclarationIndex + 1}; печать адресов: {printAddress}. "));
                        // 0 is returned as the page count when no control exists.
                        return Content(string.Format($"{0}"));
                    }
                }
                _logger.LogError(string.Format($"!!!Ошибка получения количества страниц. справка: {selectedDeclarationIndex + 1}; всего справок: {Program.package.Справки.Count}."));
                Program.dc = null;
                throw new Exception("Некорректный номер справки в пакете");                
            }
            finally
            {
                Semaphore.Release();
                _logger.LogDebug("Semaphore has been released by page count request");
            }
        }

        /// <summary>
        /// Runs on a background task and holds the semaphore for the whole job, so no preview
        /// request can rebuild Program.dc mid-print. Printing all declarations prints each one in
        /// full and ignores the range; otherwise only the selected declaration is printed, with the
        /// optional page range.
        /// </summary>
        private void PrintDeclarations(bool printAllDeclarations, string printerName, bool printAddress = false, bool printRange = false, int fromPage = 0, int toPage = 0)
        {
            try
            {
                if (printAllDeclarations)
                {
                    // Each iteration changes Program.SelectedDeclarationIndex and rebuilds the
                    // control, so the last declaration stays selected afterwards.
                    for (int i = 0; i < Program.package.Справки.Count; i++)
                    {
                        printOneDeclaration(i, printerName, printAddress, false, 0, 0);
                    }
                }
                else
                {
                    printOneDeclaration(Program.SelectedDeclarationIndex, printerName, printAddress, printRange: printRange, fromPage: fromPage, toPage: toPage);
                }
            }
            finally
            {
                Semaphore.Release();
                _logger.LogDebug("Semaphore has been released by declaration printing job");
            }
        }

        /// <summary>
        /// Builds the control for one declaration and sends it to the named printer, rendering one
        /// page per PrintPage event. Errors are logged and swallowed, so a failure on one
        /// declaration does not stop the loop in PrintDeclarations.
        /// </summary>
        private void printOneDeclaration(int declarationIndex, string printerName, bool printAddress = false, bool printRange = false, int fromPage = 0, int toPage = 0)
        {
            try
            {
                if (Program.SelectedDeclarationIndex != declarationIndex)
                { 
                    Program.SelectedDeclarationIndex = declarationIndex;
                }


                GetDc(printAddress);

                if (Program.dc != null)
                {
                    PrintDocument printDocument = new PrintDocument();
                    printDocument.DefaultPageSettings.PrinterSettings.PrinterName = printerName; //Set the printer name
                    printDocument.DefaultPageSettings.Landscape = false;
                    int count = Program.dc.PagesCount;
                    // 1-based counter shared by all handler invocations; it starts at fromPage for
                    // a range, else at page 1.
                    int currentPrintedPage = printRange ? fromPage : 1;
                    printDocument.PrintPage += (sender, args) =>
                    {
                        using (var memoryStream = new MemoryStream())
                        {
                            _logger.LogInformation(string.Format($"Справка {declarationIndex + 1}; генерация страницы {currentPrintedPage}."));

                            // SavePage takes a 0-based index, hence the subtraction.
                            Program.dc.SavePage(currentPrintedPage - 1, memoryStream);
                            using (var image = new System.Drawing.Bitmap(memoryStream))
                            {
                                System.Drawing.RectangleF pageArea = new System.Drawing.RectangleF();

                                var printableArea = args.PageSettings.PrintableArea;
                                _logger.LogInformation("args.PageSettings.PrintableArea X={0}, Y={1}, W={2}, H={3}", printableArea.X, printableArea.Y, printableArea.Width, printableArea.Height);

                                RectangleF pbo = args.PageBounds;
                                _logger.LogInformation("args.PageBounds X={0}, Y={1}, W={2}, H={3}", pbo.X, pbo.Y, pbo.Width, pbo.Height);

                                // The available area is the page size reduced by the printable
                                // area's X and Y offsets.
                                pageArea = new System.Drawing.RectangleF(0, 0, pbo.Width - printableArea.X, pbo.Height - printableArea.Y);

                                // Fits the image in the area, keeping its aspect ratio by
                                // shrinking the side that is too long. For a 2480x3508 image on an
                                // 827x1169 area, 0.707 is not greater than 0.7074, so the width
                                // becomes 2480/3508*1169 ≈ 826.4 and the height stays 1169.
                                if (image.Width / (double)image.Height > pageArea.Width / pageArea.Height)
                                {
                                    pageArea.Height = (float)image.Height / image.Width * pageArea.Width;
                                }
                                else
                                {
                                    pageArea.Width = (float)image.Width / image.Height * pageArea.Height;
                                }

                                if (printableArea.X != 0)
                                {
                                    // When the printer reports a margin, it is converted into
                                    // image pixels and that strip is left out of the source
                                    // rectangle, the rest being drawn into pageArea; a ratio of
                                    // 2480/800 = 3.1 and a margin X of 25 skip the first 77.5
                                    // image pixels.
                                    var ratio = image.Width / pageArea.Width;
                                    var frameAreaX = printableArea.X * ratio;
                                    var frameAreaY = printableArea.Y * ratio;
                                    var frameArea = new System.Drawing.RectangleF(frameAreaX, frameAreaY, image.Width - frameAreaX, image.Height - frameAreaY);
                                    args.Graphics.DrawImage(image, pageArea, frameArea, GraphicsUnit.Pixel);
                                    _logger.LogInformation("printed with framing X={0}, Y={1}, W={2}, H={3}, printed rect X={4}, Y={5}, W={6}, H={7}", pageArea.X, pageArea.Y, pageArea.Width, pageArea.Height,
                                                            frameArea.X, frameArea.Y, frameArea.Width, frameArea.Height);
                                } 
                                else
                                {
                                    args.Graphics.DrawImage(image, pageArea);
                                    _logger.LogInformation("printed w/o framing X={0}, Y={1}, W={2}, H={3}", pageArea.X, pageArea.Y, pageArea.Width, pageArea.Height);
                                }

                                _logger.LogInformation(string.Format($"Справка {declarationIndex + 1}; страница {currentPrintedPage} добавлена в задание."));
                                // Another page is requested until the last one is reached: for
                                // range 2..4, pages 2 and 3 set HasMorePages and page 4 ends the
                                // job; without a range the end is PagesCount.
                                if (currentPrintedPage < (printRange ? toPage : count))
                                {
                                    args.HasMorePages = true;
                                }
                                else
                                {
                                    args.HasMorePages = false;
                                }
                                currentPrintedPage++;
                            }
                        }
                    };
                    _logger.LogInformation(string.Format($"Справка {declarationIndex + 1}; задание отправлено на печать."));
                    // Print blocks this background thread until every PrintPage event has run.
                    printDocument.Print();
                    _logger.LogInformation(string.Format($"Справка {declarationIndex + 1}; задание распечатано."));
                }
                else
                {
                    _logger.LogError(string.Format($"!!!Ошибка печати. Графический контекст не инициализирован. справка: {declarationIndex + 1}. "));
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Ошибка при печати справки");
            }
        }

        /// <summary>
        /// Single entry point for every operation: it rejects requests while a print task runs,
        /// otherwise waits for the semaphore and dispatches, leaving the release to the called
        /// branch.
        /// </summary>
        private IActionResult performOperationOnDeclaration(ParametersObject parameters)
        {
            // если печать запущена, ничего не делаем
            if (DeclarationPrintingTaskIsNotCompleted())
            {
                // Checked before Wait, because the print job holds the semaphore throughout;
                // requests during printing fail at once instead of blocking until the job ends.
                Response.StatusCode = StatusCodes.Status500InternalServerError;
                var errorResponse = new PageContentErrorResponse("В данный момент выполняется печать другого экземпляра справки. Пожалуйста, закройте окно предварительного просмотра.");
                _logger.LogDebug("Operation '{0}' was cancelled because print job is running", parameters.OperationType);
                return Json(errorResponse);
            }

            // Blocks the request thread until the slot is free, for example while another request
            // is rebuilding the control.
            Semaphore.Wait();
            _logger.LogDebug("Semaphore has been closed by operation '{0}'", parameters.OperationType);

            
            switch (parameters.OperationType)
            {
                case OperationType.getPageCount:
                    return getPageCount(parameters.SelectedDeclarationIndex, parameters.printAddress);
                case OperationType.getPageContent:
                    return getPageContent(parameters.PageId, parameters.printAddress);
                case OperationType.printDeclaration:
                    // The semaphore stays held after this returns; PrintDeclarations releases it
                    // when the background job ends.
                    DeclarationPrintingTask = ExecutePrintDeclarationsAsync(parameters);
                    return Content("Выполнение печати.");
                default:
                    _logger.LogError(string.Format($"Нет такой операции. операция: {parameters.OperationType}."));
                    return Content($"{0}");
            }
        }

        /// <summary>
        /// Static and shared by all instances; null until the first print request.
        /// </summary>
        public static Task DeclarationPrintingTask;

        private async Task ExecutePrintDeclarationsAsync(ParametersObject parameters)
        {
            // Task.Run moves the blocking print job onto the thread pool so the HTTP request can
            // return.
            await Task.Run(() => PrintDeclarations(parameters.printAllDeclarations, parameters.printerName, parameters.printAddress, parameters.printRange, parameters.fromPage, parameters.toPage));
        }

        private bool DeclarationPrintingTaskIsNotCompleted()
        {
            // A null task, meaning no print has started yet, counts as not running.
            return DeclarationPrintingTask != null && !DeclarationPrintingTask.IsCompleted;
        }
    }
}
