/*
 * Exposes the desktop program's user settings and a few program-level actions over HTTP under one
 * route prefix. Settings are read and written by reflection on the public instance properties of
 * Settings.Default. A lookup helper finds a property by exact name, and the get and set endpoints
 * build on it. SetConfig converts incoming JSON tokens to bool, int or string before assigning,
 * then saves the settings object. Other endpoints report the version, toggle autosave, list
 * recently opened files that still exist on disk, serve files from the static folder and ask the
 * program to exit.
 */
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Utils;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection;
using System.Web;

namespace dravatro.Controllers
{
	/// <summary>
	/// Route fragments that the controller's Route attributes append to BASE_URL; the {key}
	/// placeholder in GET_SINGLE_CONFIG binds to the key parameter of GetSingleConfig.
	/// </summary>
	public abstract class ApplicationRoute
	{
		public const string BASE_URL				= $"/api/v1/application";
		public const string GET_SINGLE_CONFIG		= "get-single-config/{key}";
		public const string GET_CONFIG 				= "get-config";
		public const string SET_CONFIG 				= "set-config";
		public const string GET_VERSION 			= "get-version";
		public const string AUTOSAVE_MODE			= "autosave-mode";
		public const string LAST_OPENED_XSB			= "last-opened-xsb";
		public const string PROGRAM_ONLY_ONE		= "program-only-one";
		public const string PROGRAM_CLOSE			= "program-close";
		public const string STATIC_FILE				= "static-file";
	}


	[ApiController]
	[Route(ApplicationRoute.BASE_URL)]
	public class ApplicationController : Controller
	{
		private readonly ILogger<ApplicationController> _logger;
		/// <summary>
		/// Property names that GetConfig skips when returning all settings; single-key reads and
		/// SetConfig do not consult this list.
		/// </summary>
		private readonly string[] _excludeList = new string[] 
		{ 
			"Key", "SettingsKey", "Item", "LastAutoSaveFile",
			"IsSynchronized", "UpdatePath", "UpdateDate"
		};
		

		public ApplicationController(ILogger<ApplicationController> logger)
		{
			_logger = logger;
		}
		/// <summary>
		/// Finds a public instance property of Settings.Default by exact, case-sensitive name, and
		/// returns null for a null key or when no property matches.
		/// </summary>
		private PropertyInfo? getTargetPropInfo(string? key)
		{
			if(key == null)
				return null;
			//Достаем конфигурацию пользователя
			var settignsType = Settings.Default.GetType();
			return settignsType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty)
				.FirstOrDefault(p => p.Name == key);
		}
		private PropertyInfo[] GetPropInfo()
		{
			var settignsType = Settings.Default.GetType();
			return settignsType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
		}
		private object? GetKeyFromConfig(string key)
		{
			var targetProp = getTargetPropInfo(key);

			if(targetProp == null) return null;

			return targetProp.GetValue(Settings.Default, null);
		}

		/// <summary>
		/// Returns false only when no property has this name. A read-only property is left
		/// untouched and a failed write is only logged, and both cases still return true.
		/// </summary>
		private bool SetValueToConfig(string key, object value)
		{
			var targetProp = getTargetPropInfo(key);

			if(targetProp == null) return false;

			try
			{
				if(targetProp.CanWrite)
				{
					targetProp.SetValue(Settings.Default, value);
				}
			}
			catch(Exception e)
			{
				_logger.LogError(e, $"Ошибка записи ключа: {key} - value: {value}, возможно ключ не принадлежит к User scope");
			}

			return true;
		}


		/// <summary>
		/// Get single parameter from user settings.
		/// </summary>
		[HttpGet, Route(ApplicationRoute.GET_SINGLE_CONFIG)]
		public IActionResult GetSingleConfig(string key)
		{
			// An unknown key is not an error here: GetKeyFromConfig yields null, so the response
			// is still one entry with a null value, e.g. {"Missing": null}.
			var r = new Dictionary<string, object?>();
			try
			{
				r.Add(key, GetKeyFromConfig(key));
				_logger.LogInformation($"config key-value: {r}");
			}
			catch(Exception e)
			{
				_logger.LogError(e, "!!!Ошибка получения конфигурации.");
			}

			return Json(r);
		}

		/// <summary>
		/// Get all parameters from user settings.
		/// </summary>
		[HttpGet, Route(ApplicationRoute.GET_CONFIG)]
		public IActionResult GetConfig()
		{
			var userSettings = new Dictionary<string, object?>();
			try
			{
				foreach (PropertyInfo pInfo in GetPropInfo())
				{
					if(_excludeList.Contains(pInfo.Name))
						continue;

					object? value = pInfo.GetValue(Settings.Default, null);
					// Only string, int, bool and string[] values are returned; properties of any
					// other type, and null values, are left out of the JSON.
					if (value is string || value is int || value is bool || (value is string[]))
					userSettings.Add(pInfo.Name, value);
				}

				_logger.LogInformation("config Key = \"Value\": " + string.Join("; ", userSettings.Select(x => $"{x.Key} = \"{x.Value}\"").ToArray()));
			}
			catch (Exception e)
			{
				_logger.LogError(e, "!!!Ошибка получения конфигурации.");
			}

			return Json(userSettings);
		}

		/// <summary>
		/// Обработка запроса версии программы.
		/// </summary>
		[HttpGet, Route(ApplicationRoute.GET_VERSION)]
		public IActionResult GetVersion()
		{
			_logger.LogInformation($"Get запрос {ApplicationRoute.BASE_URL}/{ApplicationRoute.GET_VERSION}");

			// Starts from a default instance so that, if reading the version throws, a default
			// object is still serialized and returned.
			VersionApp res = new VersionApp();
			try
			{
				res = Program.GetVersionApp();
			}
			catch (Exception e)
			{
				_logger.LogError(e, "Ошибка получения версии программы");
			}
			_logger.LogInformation($"result: {res.release}.{res.build}");
			var s = JsonConvert.SerializeObject(res);

			return this.Content(s);
		}

		/// <summary>
		/// Set user settings.
		/// </summary>
		[HttpPost, Route(ApplicationRoute.SET_CONFIG)]
		public IActionResult SetConfig([FromBody]Dictionary<string, JToken> map)
		{
			bool result = true;

			if(map != null)
			{
				foreach (KeyValuePair<string, JToken> entry in map) 
				{
					object? convResult = null;
					// The checks run in order, and later ones overwrite earlier ones. A JSON true
					// becomes bool, because its text "True" is not digits. A JSON 42 has the text
					// "42", so it becomes int 42. A JSON string "42" first becomes int 42, then
					// the string check replaces it with "42". Tokens that match none, such as -5,
					// 1.5, null or arrays, leave convResult null and are skipped.
					try{
						if(entry.Value.Type == JTokenType.Boolean)
						{
							convResult = Convert.ToBoolean(entry.Value);
						}
						var svalue = entry.Value.ToString();
						if(!string.IsNullOrEmpty(svalue) && svalue.All(char.IsDigit))
						{
							convResult = Convert.ToInt32(svalue);
						}
						if(entry.Value.Type == JTokenType.String)
						{
							convResult = svalue;
						}
					}
					catch(Exception e){
						_logger.LogError(e, $"!!!Ошибка записи key: {entry.Key} - value: {convResult} в конфигурацию");
					}
					if (convResult is not null)
					{
						// result sits on the right of && so every entry is still written after a
						// failure; one unknown key makes the whole response false.
						result = SetValueToConfig(entry.Key, convResult) && result;
					}
				}
			}

			try
			{
				// Save runs even when map is null or empty, and persists whatever Settings.Default
				// currently holds.
				Settings.Default.Save();
			}
			catch (Exception e)
			{
				_logger.LogError(e, "!!!Ошибка записи конфигурации.");
			}

			return Json(result);
		}
		
		/// <summary>
		/// Обработка запроса статуса режима автосохранения.
		/// </summary>
		[HttpPost, Route(ApplicationRoute.AUTOSAVE_MODE)]
		public IActionResult PostAutoSaveMode(string operation)
		{

			// /api/v1/application/autosave-mode?operation=autosave-status
			// /api/v1/application/autosave-mode?operation=autosave-enable
			// /api/v1/application/autosave-mode?operation=autosave-disable
			_logger.LogInformation($"Get запрос {ApplicationRoute.BASE_URL}/{ApplicationRoute.AUTOSAVE_MODE} params: {operation}");

			Response r = new Response();

			try
			{

				// The three ifs are independent; any other value falls through to the Contains
				// check below and throws.
				if(operation == "autosave-status")
				{
					_logger.LogInformation("AutoSaveFile status.");
				}
				if(operation == "autosave-enable")
				{
					_logger.LogInformation("AutoSaveFile enable.");
					Settings.Default.EnableAutoSave = true;
					Settings.Default.Save();
				}
				if(operation == "autosave-disable")
				{
					_logger.LogInformation("AutoSaveFile disable.");
					// Disabling calls ClearLastAutoSaveFile but, unlike enabling, makes no Save
					// call here.
					Settings.Default.EnableAutoSave = false;

					Settings.Default.ClearLastAutoSaveFile();
				}


				// For a known operation, the response carries the autosave flag as it stands after
				// the change; "autosave-status" changes nothing.
				if(new String[] {"autosave-status","autosave-enable", "autosave-disable"}.Contains(operation))
				{
					r.response = Settings.Default.EnableAutoSave;
				}
				else
				{
					throw new Exception($"Неизвестная комманда {operation}");
				}

			}
			catch(Exception e)
			{
				// Errors, including an unknown operation, are reported in the JSON body with the
				// exception's HResult as code, not as an HTTP error status.
				r.code = e.HResult;
				r.message = $"Ошибка обработки режима автосохранения";
				_logger.LogError(e, $"!!!{r.message}");
			}
			string s = JsonConvert.SerializeObject(r);
			_logger.LogInformation($"operation: {operation}; result: {s}.");

			return Content(s);
		}

		/// <summary>
		/// Обработка запроса списка последних открытых файлов.
		/// </summary>
		[HttpGet, Route(ApplicationRoute.LAST_OPENED_XSB)]
		public IActionResult GetLastOpenedXsb()
		{
			_logger.LogInformation($"Get запрос {ApplicationRoute.BASE_URL}/{ApplicationRoute.LAST_OPENED_XSB}");
			// Default body when there are no recent files, none of them still exist, or reading
			// them fails.
			string s = "[]";
			try
			{
				if (Settings.Default.LastFiles != null && Settings.Default.LastFiles.Count > 0)
				{
					// Paths that no longer exist on disk are dropped, and each kept path is paired
					// with its last write time.
					List<Tuple<string, DateTime>> fl = Settings.Default.LastFiles.Cast<string>()
					// Только существующие
					.Where(System.IO.File.Exists)
					// Заполняем поля объекта структуры (timestamp заполняем для объекта -> считываем
					.Select(x => Tuple.Create(x, System.IO.File.GetLastWriteTime(x))).ToList();

					if (fl != null && fl.Count > 0)
					{
						LastFile[] res = new LastFile[fl.Count];
						for (int i = 0; i < fl.Count; i++)
						{
							res[i].fullpath = fl[i].Item1;
							res[i].filename = Path.GetFileName(res[i].fullpath);
							res[i].timestamp = fl[i].Item2;
						}

						s = JsonConvert.SerializeObject(res);
					}
				}
			}
			catch (Exception e)
			{
				_logger.LogError(e, "Ошибка получения списка последних открытых файлов");
			}
			_logger.LogInformation($"result: {s}");

			return this.Content(s);
		}


		/// <summary>
		/// Return is this first program
		/// </summary>
		[HttpGet, Route(ApplicationRoute.PROGRAM_ONLY_ONE)]
		public IActionResult GetProgramOnlyOne()
		{
			_logger.LogInformation($"Get запрос {ApplicationRoute.BASE_URL}/{ApplicationRoute.PROGRAM_ONLY_ONE}");

			bool res = Program.firstProgram;

			_logger.LogInformation($"result: {res}");
			return Json(res);
		}


		/// <summary>
		/// Обработка запроса статического файла.
		/// </summary>
		[HttpGet, Route(ApplicationRoute.STATIC_FILE)]
		public IActionResult GetStaticFile(string filename)
		{
			string? r = null;
			string? filepath = null;
			string? s = null;
			try
			{
				s = $"Get запрос {ApplicationRoute.BASE_URL}/{ApplicationRoute.STATIC_FILE} params:{filename}";

				_logger.LogInformation(s);
				if(!string.IsNullOrEmpty(filename))
				{
					// UrlDecode turns '+' into a space, so literal plus signs are escaped first:
					// "a+b.txt" becomes "a%2Bb.txt" and decodes back to "a+b.txt".
					filename = HttpUtility.UrlDecode(filename.Replace("+", "%2B"));

					// GetFullPath resolves segments such as "..", so the prefix check below
					// compares the resolved target against the static folder root.
					filepath = System.IO.Path.GetFullPath(System.IO.Path.Combine(Program.spaStaticFilesPathFull, filename));
					_logger.LogInformation($"Локальный путь: {filepath}");

					// Only files inside the static folder (its root ends with a separator) are served.
					if (filepath.StartsWith(Program.spaStaticFilesPathFull) && System.IO.File.Exists(filepath))
					{
						/*Read the File data into memory.*/
						var stream = System.IO.File.OpenRead(filepath);
						/*Creates File result.*/

						var provider = new FileExtensionContentTypeProvider();
						string contentType;
						// The content type is chosen from the file extension, and unknown
						// extensions fall back to text/plain.
						provider.TryGetContentType(filename, out contentType);
						if (string.IsNullOrEmpty(contentType))
							contentType = "text/plain";

						return File(stream, contentType);
					}
					else
					{

						r = $"!Файл '{filepath}' не найден.";
						_logger.LogError(r);
						// A path outside the static folder gets the same 404 as a missing file.
						return this.StatusCode(404, r);
					}
				}
				else
				{
					r = $"Не правильный '{s}'";
					_logger.LogError(r);
					return this.StatusCode(400, r);
				}
			}
			catch (Exception e)
			{
				// Any failure while resolving or opening the file is returned as a 500, with the
				// message and HResult in the body.
				r = $"!Ошибка чтения файла '{filepath}'.{Environment.NewLine}Message: {e.Message}{Environment.NewLine}Code: {e.HResult}";
				_logger.LogError(e, r);
				return this.StatusCode(500, r);
			}
		}


		/// <summary>
		///  Обработка выхода из программы
		/// </summary>
		[HttpPost, Route(ApplicationRoute.PROGRAM_CLOSE)]
		public void PostProgramClose()
		{
			_logger.LogInformation($"Post запрос {ApplicationRoute.BASE_URL}/{ApplicationRoute.PROGRAM_CLOSE}");
			// The request is logged first; the shutdown itself is left to Program.ElectronAppExit.
			Program.ElectronAppExit(_logger);
		}
	}
}
