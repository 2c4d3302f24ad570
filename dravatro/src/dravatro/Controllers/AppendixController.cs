/*
 * Lets a client open or check appendix files named in the request. Each name is turned into a
 * local path by DravatroUtils.GetFullPathFileAppendix, and each resolved path is logged. One
 * endpoint opens the file on the host, and the other returns only a JSON boolean saying whether
 * the file exists.
 */
using Norrivio.Xsb.Utils;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Diagnostics;

namespace dravatro.Controllers
{
	public abstract class AppendixRoute
	{ 
		public const string BASE_URL				= $"/api/v1/appendix";
		public const string FILENAME				= "{filename}";
		/// <summary>
		/// As a literal segment, this route wins over the {filename} placeholder, so
		/// /api/v1/appendix/check-exist-file never reaches GetFileContent.
		/// </summary>
		public const string CHECK_EXIST_FILE 		= "check-exist-file";
	}

	[ApiController]
	[Route(AppendixRoute.BASE_URL)]
	public class AppendixController : Controller
	{
		private readonly ILogger<AppendixController> _logger;

		public AppendixController(ILogger<AppendixController> logger) => _logger = logger;

		[HttpGet, Route(AppendixRoute.FILENAME)]
		public IActionResult GetFileContent(string filename)
		{
			_logger.LogInformation($"Get запрос {AppendixRoute.BASE_URL}/{filename}");

			// Set before the try so the catch message can show the path if it was resolved, or an
			// empty string if resolving it threw.
			string? path = string.Empty;
			string? s = null;
			try
			{
				path = DravatroUtils.GetFullPathFileAppendix(filename);
				_logger.LogInformation($"Локальный путь: {path}");

				if (System.IO.File.Exists(path))
				{
					/* пытаемся загрузить приложение*/
					Process fileopener = new Process();
					// The file is opened with the host's shell association, and the response
					// carries only a status code, not the file content.
					fileopener.StartInfo = new ProcessStartInfo(path) { UseShellExecute = true };
					fileopener.Start();

					return this.StatusCode(200);
				}

				s = $"!Файл '{path}' не найден.";
				_logger.LogError(s);
				return this.StatusCode(404, s);
			}
			catch (Exception e)
			{
				s = $"!Ошибка чтения файла '{path}'.{Environment.NewLine}Message: {e.Message}{Environment.NewLine}Code: {e.HResult}";
				_logger.LogError(e, s);
				return this.StatusCode(500, s);
			}
		}

		[HttpGet, Route(AppendixRoute.CHECK_EXIST_FILE)]
		public IActionResult GetExistFile(string path)
		{
			bool r = false;
			string? s = null;
			string filename = string.Empty;
			_logger.LogInformation($"Get запрос {AppendixRoute.BASE_URL}/{AppendixRoute.CHECK_EXIST_FILE} params: {path}");

			try
			{
				filename = DravatroUtils.GetFullPathFileAppendix(path);
				_logger.LogInformation($"Локальный путь: {filename}");

				// A missing file and an exception both give false. The message in s is only logged
				// and is never returned to the client.
				if (System.IO.File.Exists(filename))
				{
					r = true;
				}
				else
				{
					s = $"!Файл '{filename}' не найден.";
				_logger.LogError(s);
				}
			}
			catch (Exception e)
			{
				s = $"!Ошибка проверки на существование файла '{filename}'.{Environment.NewLine}Message: {e.Message}{Environment.NewLine}Code: {e.HResult}";
				_logger.LogError(e, s);
			}
			_logger.LogInformation($"result: {r}");
			return Json(r);
		}

	}
}
