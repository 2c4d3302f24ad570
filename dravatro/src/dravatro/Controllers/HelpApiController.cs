/*
 * Returns help reference items of a given type as JSON: each request builds a HelpManager with the
 * controller's logger and serializes what GetItems yields for the type taken from the route.
 */
using Microsoft.AspNetCore.Mvc;

namespace dravatro.Controllers
{
    using Microsoft.Extensions.Logging;
    using dravatro.Models.Help;

    [ApiController]
    [Route("/api/v1")]
    public class HelpApiController : Controller
    {
        private readonly ILogger<HelpApiController> _logger;

        public HelpApiController(ILogger<HelpApiController> logger)
        {
            _logger = logger;
        }

        [HttpGet]
        [Route("reference/{type}")]
        public IActionResult GetClassifier(string type)
        {
            _logger.LogInformation("Getting help values for type " + type);
            var helpManager = new HelpManager(_logger);

            var result = helpManager.GetItems(type);
            return Json(result);
        }
    }
}
