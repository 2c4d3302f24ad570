/*
 * Returns validation results for the process-wide Program.package and Program.AddressDB as JSON,
 * with both responses serialized using the settings built by JsonSerializerOptions.
 */
using Norrivio.Xsb.Model.Visitors;

using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

using dravatro.Common;

using System;

namespace dravatro.Controllers
{
    [Obsolete("No client methods use or will use this endpoint for model validation")]
    [ApiController]
    [Route("/api/v1/modelValidation")]
    public class ModelValidationController : Controller
    {
        private readonly ILogger<ModelValidationController> _logger;

        public ModelValidationController(ILogger<ModelValidationController> logger)
        {
            _logger = logger;
        }

        [HttpGet]
        [Route("validateAllFields")]
        public IActionResult ValidateAllFields()
        {
            var validationVisitor = new ValidationVisitor();
            // The visitor is walked over the whole package, and its collected tree is read only
            // after Accept returns; a null Program.package throws here.
            Program.package.Accept( validationVisitor, null );

            return Json(validationVisitor.getFieldsValidationTree(), JsonSerializerOptions());
        }

        [HttpGet]
        [Route("validateAddresses")]
        public IActionResult ValidateAddresses()
        {
            var addr_valid = new AddressValidation( Program.AddressDB );
            // Address checks run against the shared Program.AddressDB instead of the loaded
            // package.
            return Json(addr_valid.validate(false), JsonSerializerOptions());
        }

        /// <summary>
        /// Builds new settings on each call. Null properties are omitted, and enums are written as
        /// camelCase names, so a member FirstName becomes "firstName"; allowIntegerValues lets
        /// values with no matching name pass as numbers.
        /// </summary>
        JsonSerializerSettings JsonSerializerOptions() => new JsonSerializerSettings

        {
            NullValueHandling = NullValueHandling.Ignore,
            Converters = { new StringEnumConverter( new CamelCaseNamingStrategy(), allowIntegerValues: true ) }
        };
    }
}
