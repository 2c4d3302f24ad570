/*
 * Serves the /api/v1/package HTTP endpoints of an Electron.NET desktop app: loading, importing and
 * merging package files, loading and saving reviews, saving the package through a native save
 * dialog, and small status queries. The endpoints share static state: the current package, review
 * statistics and autosave flags on Program, the package and reviews paths and saveStatus on
 * DravatroUtils, and persisted options on Settings.Default. The upload, upload-reviews,
 * union-package and change-applicant routes all go through GetPacket, which picks a branch by
 * command string, validates addresses, and returns the package or union result as reshaped JSON
 * text. Saving without a name uses the packetPath and saveStatus that a prior load or save left
 * behind.
 */
using System.Text;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Import;
using Norrivio.Xsb.UtilsImport.Sys;
using Norrivio.Xsb.Utils;
using ElectronNET.API;
using ElectronNET.API.Entities;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using dravatro.Common;
using System.Web;
using System.IO;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using RouteAttribute = Microsoft.AspNetCore.Mvc.RouteAttribute;

namespace dravatro.Controllers;

[ApiController]
[Route("/api/v1/package")]
public class PackageController : Controller
{
   private readonly ILogger<PackageController> _logger;
   
   /// <summary>
   /// Builds a fresh settings object on each call: null members are omitted and enums are written
   /// as camelCase strings. Only the import route uses it; the other routes serialize with
   /// JsonConvert defaults.
   /// </summary>
   private JsonSerializerSettings JsonSerializerOptions()
   {
      return new JsonSerializerSettings
      {
         NullValueHandling = NullValueHandling.Ignore,
         Converters = { new StringEnumConverter(new CamelCaseNamingStrategy()) }
      };
   }

   public PackageController(ILogger<PackageController> logger)
   {
      _logger = logger;
   }

   [HttpGet]
   [Route("get-next-id")]
   public IActionResult GetNextId()
   {
      _logger.LogInformation("Get запрос /api/v1/package/get-next-id");

      string result = null;
      try
      {
         Пакет p = Program.package;
         // A null MaxId is set to 0 before the package goes to the id helper.
         p.MaxId ??= 0;
         result = Norrivio.Xsb.Utils.Utils.GetNextId(Program.package);
      }
      catch (Exception e)
      {
         _logger.LogError(e, "Ошибка получения нового Id.");
      }

      _logger.LogInformation($"result: {result}");
      return Json(result);
   }
   
   [HttpPost]
   [Route("upload")]
   public IActionResult PostUpLoad(string path)
   {
      _logger.LogInformation($"Post запрос /api/v1/package/{"upload"} params: {path}");
      string filename = "";
      if (!string.IsNullOrEmpty(path))
      {
         // Encoding "+" as "%2B" first keeps literal plus signs, because UrlDecode would otherwise
         // turn "+" into a space. For example, "a+b.xsb" becomes "a%2Bb.xsb" and decodes back to
         // "a+b.xsb", while "%20" still decodes to a space.
         filename = HttpUtility.UrlDecode(path.Replace("+", "%2B"));
      }
      string result = GetPacket(filename, "upload", "Ошибка загрузки пакета из '" + filename + "'");
      if (result.ToString().Length == 0)
      {
         return StatusCode(406, path);
      }
      else
      {
         return Content(result);
      }
   }

   [HttpPost]
   [Route("import")]
   public IActionResult PostImport(string path, string type)
   {
      _logger.LogInformation($"Post запрос /api/v1/package/{"import"} params: {path}");
      string filename = "";
      if (!string.IsNullOrEmpty(path))
      {
         filename = HttpUtility.UrlDecode(path.Replace("+", "%2B"));
      }
      var package  = XsbUtils.Deserialize<Конверт>(System.IO.File.ReadAllText(filename, Encoding.UTF8));
      return Json(package, JsonSerializerOptions());
   }

   [HttpPost]
   [Route("upload-reviews")]
   public IActionResult PostUpLoadReviews(string path)
   {
      _logger.LogInformation($"Post запрос /api/v1/package/{"upload-reviews"} params: {path}");
      string filename = "";
      if (!string.IsNullOrEmpty(path))
      {
         filename = HttpUtility.UrlDecode(path.Replace("+","%2B"));
      }
      string result = GetPacket(filename, "upload-reviews", "Ошибка загрузки рецензий из '" + filename + "'");
      if (result.ToString().Length == 0)
      {
         return StatusCode(406, path);
      }
      else
      {
         return Content(result);
      }
   }

   [HttpPost]
   [Route("save-file")]
   public async Task<IActionResult> PostSaveFile(long mode, string name)
   {
      _logger.LogInformation($"Post запрос /api/v1/package/{"save-file"} mode: {mode},  name: {name}");

      bool bolResponse = false;
      Response response = new Response();
      SAVE_MODE input = SAVE_MODE.SAVE;
      string result = "";
      try
      {
         input = (SAVE_MODE)mode;
         response.response = input;
         string packetFilePath = DravatroUtils.packetPath;
         if (!string.IsNullOrEmpty(name))
         {
            packetFilePath = name;
         }

         // `or` groups the three modes inside the pattern and `&&` applies afterwards. The file is
         // written straight to packetFilePath only for SAVE, SAVE_AND_EXIT or SAVE_AND_NEW on a
         // package that has been saved before. Every other case opens the dialog, for example
         // SAVE_AS_MASTER, or SAVE while saveStatus is false.
         if (input is SAVE_MODE.SAVE or SAVE_MODE.SAVE_AND_EXIT or SAVE_MODE.SAVE_AND_NEW && DravatroUtils.saveStatus)
         {
            result = packetFilePath;
         }
         else
         {
            // For a package that has never been saved, the dialog suggests a generated name, and
            // this replaces any name the caller passed.
            if (!DravatroUtils.saveStatus)
            {
               packetFilePath = DravatroUtils.GetNewNamePacket(Program.package);
            }
            var options = new SaveDialogOptions();
            options.Title = "Сохранить в xsb";
            options.Filters = new FileFilter[] { new FileFilter { Name = "XSB", Extensions = new string[] {"xsb"}}};
            options.DefaultPath = packetFilePath;

            // First() throws when no browser window exists. The catch below turns that into
            // response.code set to the exception's HResult.
            var mainWindow = ElectronNET.API.Electron.WindowManager.BrowserWindows.First();
            result = await ElectronNET.API.Electron.Dialog.ShowSaveDialogAsync(mainWindow, options);
         }

         // An empty dialog result means the user cancelled; it is reported as code -1 and nothing
         // is written.
         if (!string.IsNullOrEmpty(result))
         {
            // Only a master save checks the package GUIDs first. It is also the only mode that
            // passes false as the last argument to SaveFile.
            if (input == SAVE_MODE.SAVE_AS_MASTER)
            {
               Norrivio.Xsb.Utils.Utils.ValidatePackageGuids(Program.package);
            }
            DravatroUtils.SaveFile(result, Program.package, input != SAVE_MODE.SAVE_AS_MASTER);
            // The unsaved-declarations flag is cleared only after SaveFile returns without
            // throwing.
            Program.package.hasUnsavedDeclarations = false;
            _logger.LogInformation("Пакет записан в " + result);
            Settings.Default.UpdateLastOpenedFiles(result, 0);
            bolResponse = true;
         }
         else
         {
            response.code = -1;
            response.message = "Пользователь отказался от записи пакета.";
         }

         // This runs whether or not the write happened, so a cancelled SAVE_AND_NEW still clears
         // the autosave record and stops autosaving.
         if (input == SAVE_MODE.SAVE_AND_NEW)
         {
            Settings.Default.ClearLastAutoSaveFile();
            Program.startAutoSave = false;
         }
      }
      catch (Exception ex)
      {
         response.code = ex.HResult;
         response.message = "Ошибка записи пакета в '" + result + "'";
         _logger.LogError(ex, response.message);
      }
      // The app quits only after a successful write, so a cancelled or failed SAVE_AND_EXIT leaves
      // it running.
      if (bolResponse && input == SAVE_MODE.SAVE_AND_EXIT)
      {
         Program.ElectronAppExit(_logger);
      }
      return Json(JsonConvert.SerializeObject(response));
   }
   
   [HttpPost]
   [Route("save-reviews")]
   public async Task<IActionResult> PostSaveReviews(long mode)
   {
      _logger.LogInformation($"Post запрос /api/v1/package/{"save-reviews"} params: {mode}");

      Response response = new Response();
      SAVE_MODE modeEnum = SAVE_MODE.SAVE_REVIEWS;
      string result = "";
      try
      {
         modeEnum = (SAVE_MODE)mode;
         response.response = modeEnum;
         string reviewPath = DravatroUtils.reviewsPath;
         if (modeEnum == SAVE_MODE.SAVE_REVIEWS)
         {
            // With no stored reviews path, the suggested name is the package file name without
            // extension, or a generated name, plus "-рецензии". For example, packetPath
            // "D:\x\p.xsb" suggests "p-рецензии".
            if (reviewPath.IsNullOrEmpty())
            {
               if (DravatroUtils.saveStatus)
               {
                  reviewPath = Path.GetFileNameWithoutExtension(DravatroUtils.packetPath);
               }
               else
               {
                  reviewPath = DravatroUtils.GetNewNamePacket(Program.package);
               }
               reviewPath = reviewPath + "-рецензии";
            }
            else
            {
               // The dialog is shown in either case, so the value it returns replaces this one and
               // decides the target file.
               result = reviewPath;
            }
            var options = new SaveDialogOptions();
            options.Title = "Сохранить в xsbr";
            options.Filters = new FileFilter[] { new FileFilter { Name = "XSBR", Extensions = new string[] { "xsbr" } } };
            options.DefaultPath = reviewPath;

            var window = ElectronNET.API.Electron.WindowManager.BrowserWindows.First();
            result = await ElectronNET.API.Electron.Dialog.ShowSaveDialogAsync(window, options);
         }
         else
         {
            throw new Exception($"Неправильный режим для сохранения рецензий {modeEnum}");
         }

         if(!result.IsNullOrEmpty())
         {
            DravatroUtils.SaveReviews(result, Program.package);
            _logger.LogInformation("Рецензии записаны в " + result);
         }
         else
         {
            response.code = -1;
            response.message = "Пользователь отказался от записи рецензий.";
         }
      }
      catch (Exception ex)
      {
         response.code = ex.HResult;
         response.message = "Ошибка записи рецензии в '" + result + "'";
         _logger.LogError(ex, response.message);
      }
      return Json(JsonConvert.SerializeObject(response));
   }

   [HttpPost]
   [Route("union-package")]
   public IActionResult PostUnionPackage(string path)
   {
      _logger.LogInformation($"Post запрос /api/v1/package/{"union-package"} params: {path}");
      string filename = "";
      if (!string.IsNullOrEmpty(path))
      {
         filename = HttpUtility.UrlDecode(path.Replace("+", "%2B"));
      }
      string result = GetPacket(filename, "union-package", "Ошибка загрузки объединенного пакета с пересечением справок из текущей пакета и из '" + filename + "'", true);
      return Content(result);
   }
   
   [HttpPost]
   [Route("check-reviews-valid")]
   public IActionResult PostCheckReviewsValid(string path)
   {
      _logger.LogInformation($"Post запрос /api/v1/package/{"check-reviews-valid"} params: {path}");
      bool bolResult = false;
      Response response = new Response();
      string filename = "";
      try
      {
         if (!string.IsNullOrEmpty(path))
         {
            filename = HttpUtility.UrlDecode(path.Replace("+", "%2B"));
         }
         _logger.LogInformation("command: check-reviews-valid;  path: " + filename);
         response = DravatroUtils.IsReviewsValid(filename, Program.package);
         bolResult = (bool)response.response;
      }
      catch (Exception ex)
      {
         response.code = ex.HResult;
         response.message = "Ошибка привязки рецензий. Загрузить рецензии '" + path + "' не удалось";
         _logger.LogError(ex, response.message);
      }
      _logger.LogInformation($"result: {bolResult}");
      return Json(bolResult);
   }
   
   [HttpGet]
   [Route("check-reviews-filled")]
   public IActionResult GetCheckReviewsFilled()
   {
      _logger.LogInformation("Get запрос /api/v1/package/check-reviews-filled");
      _logger.LogInformation($"Total: {Program.loadReviews.Total}; Load: {Program.loadReviews.Load}; Duplicate: {Program.loadReviews.Duplicate}; BadLink: {Program.loadReviews.BadLink}");
      string json = JsonConvert.SerializeObject(Program.loadReviews);
      return Content(json);
   }

   [HttpGet]
   [Route("check-modified")]
   public IActionResult GetCheckModified()
   {
      _logger.LogInformation("Get запрос /api/v1/package/check-modified");
      bool isModified = false;
      try
      {
         isModified = (DravatroUtils.IsPacketModified(Program.package) || DravatroUtils.IsReviewModified(Program.package));
      }
      catch (Exception ex)
      {
         _logger.LogError(ex, "Ошибка проверки на различие пакета в приложении и пакета, [не]сохраненного пакета в файл");
      }

      _logger.LogInformation($"result: {isModified}");
      return Json(isModified);
   }
   
   [HttpPost]
   [Route("change-applicant")]
   public IActionResult PostChangeApplicant()
   {
      _logger.LogInformation("Post запрос /api/v1/package/change-applicant");
      return Content(GetPacket("", "change-applicant", "Ошибка замены заявителя в пакете на супруга"));
   }
   
   [HttpGet]
   [Route("change-applicant-available")]
   public IActionResult ChangeApplicantAvailable()
   {
      _logger.LogInformation($"Get запрос /api/v1/package/change-applicant-available");
      Response response = new Response();
      // Starts as false so an exception still yields a serializable answer with a negative result.
      response.response = false;
      try
      {
         response = DravatroUtils.IsPossiblyChangeOwner(Program.package);
      }
      catch (Exception ex)
      {
         response.code = ex.HResult;
         response.message = "Ошибка проверки возможности замены заявителя";
         _logger.LogError(ex, response.message);
      }
      string json = JsonConvert.SerializeObject(response);
      _logger.LogInformation("result " + json);
      return Json(json);
   }

   [HttpPost]
   [Route("check-version")]
   public IActionResult PostCheckVersion(string path)
   {
      _logger.LogInformation($"Post запрос /api/v1/package/{"check-version"} params: {path}");
      Response response = new Response();
      string filename = "";
      try
      {
         if (!string.IsNullOrEmpty(path))
         {
            filename = HttpUtility.UrlDecode(path.Replace("+", "%2B"));
         }
         _logger.LogInformation("command: check-version;  path: " + filename);
         response = DravatroUtils.CheckVersion(Program.packageVersion, Program.appVersion, filename);
      }
      catch (Exception ex)
      {
         response.code = ex.HResult;
         response.message = "Ошибка проверки версии пакета из '" + filename + "'";
         response.response = false;
         _logger.LogError(ex, response.message);
      }

      string json = JsonConvert.SerializeObject(response);
      _logger.LogInformation("result: " + json);
      return Json(json);
   }

   [HttpGet]
   [Route("check-failsafe")]
   public IActionResult GetCheckFailSafe()
   {
      _logger.LogInformation("Get запрос /api/v1/package/check-failsafe");
      string result = "";
      try
      {
         if (!string.IsNullOrEmpty(Settings.Default.LastAutoSaveFile))
         {
            if (System.IO.File.Exists(Settings.Default.LastAutoSaveFile))
            {
               result = Settings.Default.LastAutoSaveFile;
            }
            else
            {
               Settings.Default.LastAutoSaveFile = null;
               Settings.Default.IsTemporalFileName = true;
               Settings.Default.Save();               
            }
         }
         // Set whenever the lookup itself does not throw, including when no autosave file was
         // found.
         Program.checkFailSafe = true;
      }
      catch (Exception ex)
      {
         _logger.LogError(ex, "Ошибка запроса файла автосохранения");
      }

      _logger.LogInformation("result: " + result);
      return Json(result);      
   }
   
   [HttpGet]
   [Route("check-input-file")]
   public IActionResult GetCheckInputFile()
   {
      _logger.LogInformation("Get запрос /api/v1/package/check-input-file");
      string result = "";
      try
      {
         if (!string.IsNullOrEmpty(Program.inputFileName) && System.IO.File.Exists(Program.inputFileName))
         {
            result = Program.inputFileName;
         }
      }
      catch (Exception ex)
      {
         _logger.LogError(ex, "Ошибка запроса файла из входных параметров.");
      }

      _logger.LogInformation("result: " + result);
      return Json(result);      
   }
   
   [HttpGet]
   [Route("clear-last-autosave-file")]
   public IActionResult GetClearLastAutoSaveFile()
   {
      _logger.LogInformation("Get запрос /api/v1/package/clear-last-autosave-file");
      string result = "Ок";
      try
      {
         // Also stops autosaving, the same pair of steps that SAVE_AND_NEW performs.
         Settings.Default.ClearLastAutoSaveFile();
         Program.startAutoSave = false;
      }
      catch (Exception ex)
      {
         result = "Ошибка удаления временного файла и сброса настроек";
         _logger.LogError(ex, result);
      }

      _logger.LogInformation("result: " + result);
      return Json(result);      
   }

   [HttpGet]
   [Route("package-file-path")]
   public IActionResult PackageFilePath()
   {
      _logger.LogInformation("Get запрос /api/v1/package/package-file-path");
      return Json(DravatroUtils.packetPath);      
   }
   
   [HttpGet]
   [Route("package-file-name")]
   public IActionResult PackageFileName()
   {
      _logger.LogInformation("Get запрос /api/v1/package/package-file-name");
      return Json(DravatroUtils.packetFileName);      
   }
   

   /// <summary>
   /// The command string selects the work: "union-package" merges a file into the current package,
   /// "upload-reviews" loads reviews, and any other command with a filename replaces the package
   /// from a zip file. With an empty filename no loading happens. Address validation and
   /// serialization follow in every case. On an exception the error text is logged and whatever
   /// packetString holds is returned, which is empty if the failure came before serialization.
   /// </summary>
   string GetPacket(string filename, string command, string error, bool responseResult = false)
   {
      string packetString = "";
      bool onlyRead = false;
      Response responseUnion = null;
      _logger.LogInformation("command: " + command + ";  path: " + filename);
      try
      {
         if (!string.IsNullOrEmpty(filename))
         {
            if (command == "union-package")
            {
               responseUnion = DravatroUtils.UnionPackets(filename, Program.package);
               // A nonzero code from the merge is rethrown with its message, so it is logged under
               // the caller's error text and the result stays empty.
               if(responseUnion.code != 0)
               {
                  throw new Exception(responseUnion.message);
               }
            }
            else if (command == "upload-reviews")
            {
               // The reviews path is stored before loading, so it stays set even when the file
               // turns out to be empty or fails to load.
               DravatroUtils.reviewsPath = filename;
               Рецензии reviews = XsbUtils.LoadReviewsFromFile(DravatroUtils.reviewsPath);
               // A reviews file with no entries is treated as an error instead of clearing the
               // loaded reviews.
               if (reviews.Список.Count > 0)
               {
                  Program.loadReviews = XsbUtils.LoadReviewsToPacket(reviews, Program.package);
               }
               else
               {
                  throw new Exception(error);
               }
            }
            else
            {
               ZipPackage zip = XsbUtils.LoadZipPackageFromFile(filename);
               // Files extracted from the pre-zip format are validated in read-only mode further
               // down.
               if (zip.extractedFromVersionBeforeZippedFileFormatImplementation)
               {
                  onlyRead = true;
               }
               Program.package = XsbUtils.LoadPackageFromZipPackage(zip);
               // The path follows the package only once the file has loaded.
               DravatroUtils.packetPath = filename;
               DravatroUtils.packetFileName = Path.GetFileNameWithoutExtension(filename);
               // The loaded package is stamped with the running program and package versions.
               Program.package.Версия = Program.packageVersion;
               Program.package.Программа = Program.appVersion;
               // Reviews stored inside the zip replace the previous review statistics.
               Program.loadReviews = XsbUtils.LoadReviewsToPacket(XsbUtils.LoadReviewFromZipPackage(zip), Program.package);
               Norrivio.Xsb.Utils.Utils.ValidatePackageIds(Program.package);
               // Loading from an autosave file maps the path back, and saveStatus follows the
               // persisted temporary-name flag. A regular file clears the autosave record, is
               // added to the recent list, and counts as saved.
               if (DravatroUtils.IsTemporalFile(DravatroUtils.packetPath))
               {
                  DravatroUtils.packetPath = DravatroUtils.FromTemporalFile(DravatroUtils.packetPath);
                  DravatroUtils.saveStatus = !Settings.Default.IsTemporalFileName;
               }
               else
               {
                  Settings.Default.ClearLastAutoSaveFile();
                  Settings.Default.UpdateLastOpenedFiles(DravatroUtils.packetPath, Program.maxLastFilesCount);
                  DravatroUtils.saveStatus = true;
               }

               // Clearing the reviews path makes the next save-reviews suggest a name derived from
               // the newly loaded package.
               DravatroUtils.reviewsPath = "";
               Program.package.UpdateLastSaveVersionIds();
            }
         }

         if (command == "change-applicant")
         {
            DravatroUtils.ChangeOwner(Program.package);
            Program.ResetSaveStatus();
         }
         // Runs for every command, including union and applicant change, with onlyRead true only
         // for old-format packages.
         var validation = new AddressValidation(Program.AddressDB);
         validation.validate(onlyRead);
         object result;
         if (!responseResult)
         {
            result = Program.package;
         }
         else
         {
            result = responseUnion;
         }
         packetString = JsonConvert.SerializeObject(result, Formatting.Indented);
         // Default DateTime values are blanked in the raw text, so an unset date such as "Дата":
         // "0001-01-01T00:00:00" reaches the client as "Дата": "".
         packetString = packetString.Replace("0001-01-01T00:00:00", "");
         var jPackage = (JToken)JsonConvert.DeserializeObject(packetString);
         // When the first certificate is filled in for the applicant themself, its ЛичныеДанные
         // token is replaced by the ЛичныеДанныеЗаявителя token. The union result is addressed
         // under response.package; `?.` skips the step when the target token is absent.
         if (Program.package.Справки.Count > 0)
         {
            if (Program.package.Справки[0].ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСебя)
            {
               if (responseResult)
               {
                  jPackage.SelectToken("response.package.Справки.[0].ТитульныйЛист.ЛичныеДанные")?.Replace(jPackage.SelectToken("response.package.Справки.[0].ТитульныйЛист.ЛичныеДанныеЗаявителя"));
               }
               else
               {
                  jPackage.SelectToken("Справки.[0].ТитульныйЛист.ЛичныеДанные")?.Replace(jPackage.SelectToken("Справки.[0].ТитульныйЛист.ЛичныеДанныеЗаявителя"));
               }
            }
         }
         jPackage = JsonUtils.GetPackageFormat(jPackage);
         packetString = jPackage.ToString();
         // Autosave is enabled only once a response has been fully built, so any earlier exception
         // leaves the flag unchanged.
         Program.startAutoSave = true;
      }
      catch (Exception ex)
      {
         _logger.LogError(ex, error);
      }

      _logger.LogInformation("result:" + Environment.NewLine + packetString);
      return packetString;
   }
}
