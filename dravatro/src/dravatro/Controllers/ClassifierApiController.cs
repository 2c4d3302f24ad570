/*
 * Exposes read-only JSON endpoints under /api/v1/classifiers that look up classifier data by id.
 * Each action creates a fresh ClassifierManager or BankClassifierManager per request, passes the
 * id and a fixed XML file name, and returns the manager's result serialized as JSON. No state is
 * kept between requests besides the injected logger. The two gender actions first parse the sex
 * query parameter into the Sex enum and return an empty JSON array when parsing fails.
 */
using Microsoft.AspNetCore.Mvc;

namespace dravatro.Controllers
{
    using Microsoft.Extensions.Logging;

    using System.Linq;

    using System.ObjectModel.DataProcessing;
    using dravatro.Models.System.ObjectModel.DataProcessing;



    using dravatro.Models;

    [ApiController]
    [Route("/api/v1/classifiers")]
    public class ClassifierApiController : Controller
    {
        private readonly ILogger<ClassifierApiController> _logger;

        public ClassifierApiController(ILogger<ClassifierApiController> logger)
        {
            _logger = logger;
        }

        [HttpGet]
        [Route("classifier/{id}")]
        public IActionResult GetClassifier(string id)
        {
            _logger.LogInformation("Getting values for id " + id);
            ClassifierManager cp = new ClassifierManager();

            _logger.Log(LogLevel.Information, "Get classifier values");
            var result = cp.GetValues(id, "Classifiers.xml");

            return Json(result);
        }

        [HttpGet]
        [Route("classifier/full/{id}")]
        public IActionResult GetFullClassifier(string id)
        {
            _logger.LogInformation("Getting values for id " + id);
            ClassifierManager cp = new ClassifierManager();

            _logger.Log(LogLevel.Information, "Get classifier values");
            var result = cp.GetInformation(id, "Classifiers.xml");

            return Json(result);
        }

        [HttpGet]
        [Route("classifier/genderValues/{id}")]
        public IActionResult GetGenderValues( string id, [FromQuery] string sex )
        {
            // Enum.TryParse here is case-sensitive and also accepts numeric strings, so "1" parses
            // even if no Sex member has that value; a missing sex parameter arrives as null and
            // fails to parse.
            if (!System.Enum.TryParse(sex, out Sex sexE))
            {
                _logger.LogWarning("Cannot get values for sex " + sex);
                // A bad sex value still gets a success status with an empty array, so callers
                // can't tell it apart from an id that has no values.
                return Json(Enumerable.Empty<string>());
            }

            _logger.Log(LogLevel.Information, $"Getting gender values for id {id} and sex {sexE}");
            ClassifierManager cp = new ClassifierManager();

            _logger.Log(LogLevel.Information, "Get classifier values");
            var result = cp.GetGenderValues(id, sexE, null);

            return Json(result);
        }

        [HttpGet]
        [Route("classifier/genderNameValues/{id}")]
        public IActionResult GetGenderNameValues( string id, [FromQuery] string sex )
        {
            if (!System.Enum.TryParse(sex, out Sex sexE))
            {
                _logger.LogWarning("Cannot get values for sex " + sex);
                return Json(Enumerable.Empty<GenderValueEntity>());
            }

            _logger.Log(LogLevel.Information, $"Getting gender values for id {id} and sex {sexE}");
            ClassifierManager cp = new ClassifierManager();

            _logger.Log(LogLevel.Information, "Get classifier values");
            var result = cp.GetGenderNameValues(id, sexE, null);

            return Json(result);
        }

        /// <summary>
        /// Takes no id: the classifier key and its XML file are fixed, so every call returns the
        /// same bank classifier data.
        /// </summary>
        [HttpGet]
        [Route("bankClassifier")]
        public IActionResult GetBankClassifier()
        {
            BankClassifierManager cp = new BankClassifierManager();
            var result = cp.GetInformation("Банки", "BanksClassifier.xml");
            return Json(result);
        }
    }
}
