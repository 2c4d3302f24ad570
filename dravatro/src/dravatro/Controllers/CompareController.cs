/*
 * Serves the comparison endpoints under /api/v1/compare, which load package files from client-sent
 * paths and compare individual справки. SpravkaCmp and SpravkaLoadCmp keep no state: each loads
 * both packages from disk, compares one справка of each and returns formatted JSON. The other
 * actions share process-wide state on Program. LoadPersons puts a second package into
 * Program.comparePackage, LoadComparedPersons and AnalysePackage compare within Program.package or
 * against that second package, and DisposeComparePackage clears it. A load must therefore come
 * before any comparison in the default mode. Exceptions are caught and logged inside the actions.
 */
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Providers;
using Norrivio.Xsb.Utils;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System;
using System.Collections.Generic;
using Xsb = Norrivio.Xsb;

namespace dravatro.Controllers
{
    [ApiController]
    [Route("/api/v1/compare")]
    public class CompareController : Controller
    {
        private readonly ILogger<CompareController> _logger;

        public CompareController(ILogger<CompareController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Decodes a URL-encoded path but keeps literal plus signs: each '+' is first rewritten to
        /// %2B, because UrlDecode would otherwise turn it into a space. For example
        /// "C:/a+b%20c.zip" becomes "C:/a%2Bb%20c.zip" and decodes to "C:/a+b c.zip". Null or empty
        /// input yields an empty string.
        /// </summary>
        private string ValidateUrl( string path )
        {
            string url = "";
            if (!string.IsNullOrEmpty(path))
            {
                url = System.Web.HttpUtility.UrlDecode(path.Replace("+", "%2B"));
            }
            return url;
        }

        /// <summary>
        /// Reads the zip file first and then builds the package model from it; an exception from
        /// either step propagates to the calling action's catch block.
        /// </summary>
        private Xsb.Model.Пакет LoadPacket( string filename )
        {
            var store = XsbUtils.LoadZipPackageFromFile (filename);
            Xsb.Model.Пакет package = XsbUtils.LoadPackageFromZipPackage(store);

            return package;
        }

        /// <summary>
        /// сравнение справок правил КМП и выдача результата сравнения
        /// </summary>
        /// <param name="compareParameters"></param>
        /// <returns>отчет сравения для текущей справки в зависимости от выбранного режима сравнения</returns>
        [HttpPost]
        [Route("spravka-cmp")]
        public IActionResult SpravkaCmp([FromBody] CompareController.CompareParameters compareParameters)
        {
            // Stays null unless both paths are present and loading and comparing succeed; the null
            // is still serialized and returned below, so a bad request or a failed comparison gets
            // a success status.
            Norrivio.Xsb.Providers.CompareResultClass compareResult = null;

            if (compareParameters != null
                && !string.IsNullOrEmpty(compareParameters.packet1path))
            {
                int spravka1Index = compareParameters.spravka1index;
                if (!string.IsNullOrEmpty(compareParameters.packet2path))
                {
                    int spravka2Index = compareParameters.spravka2index;
                    try
                    {
                        _logger.LogInformation("Post запрос " + CompareRoute.BASE_URL + "/" + CompareRoute.SPRAVKA_CMP + ".");
                        _logger.LogInformation($"Параметры сравнения:{Environment.NewLine}" +
                                               $"packet1path = {compareParameters.packet1path}{Environment.NewLine}" +
                                               $"spravka1index = {compareParameters.spravka1index}{Environment.NewLine}" +
                                               $"packet2path = {compareParameters.packet2path}{Environment.NewLine}" +
                                               $"spravka2index = {compareParameters.spravka2index}{Environment.NewLine}");

                        string packet1path = ValidateUrl(compareParameters.packet1path);
                        string packet2path = ValidateUrl(compareParameters.packet2path);

                        Xsb.Model.Пакет ПакетПервый = LoadPacket(packet1path);
                        Xsb.Model.Пакет ПакетВторой = LoadPacket(packet2path);

                        // The indexes are not range-checked; an index outside a package's Справки
                        // throws and lands in the catch below, leaving the result null. Omitted
                        // indexes bind as 0, the first справка.
                        Справка справкаПервого = ПакетПервый.Справки[spravka1Index];
                        Справка справкаВторого = ПакетВторой.Справки[spravka2Index];


                        // The constructor flags are literals, and the comparison outcome is read
                        // from SpravkaCompareResult only after Compare has run.
                        var comparer = new PackageComparer(справкаПервого, справкаВторого, null, null, false, false, true);
                        comparer.Compare();

                        compareResult = comparer.SpravkaCompareResult;
                    }
                    catch (Exception exc)
                    {
                        _logger.LogError(exc, "!!!Ошибка сравнения справок.");
                    }
                }
            }

            // Round-trips the result through a Json.NET string and JToken so that
            // JsonUtils.GetPackageFormat can reshape it; both the log and the response use its
            // ToString output.
            object txt = Norrivio.Xsb.Utils.JsonUtils.GetPackageFormat(JToken.Parse(JsonConvert.SerializeObject(compareResult)));

            _logger.LogInformation("result:" + Environment.NewLine + txt.ToString());

            return Content(txt.ToString());
        }

        /// <summary>
        /// вернуть справки anyPackage с проставленным результатом сравнения для person.xml
        /// и обрезанным значений Текущего адреса, если ТекущийАдресЗаявителя имеет признак
        /// не указан
        /// </summary>
        /// <param name="compareParameters"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("spravka-load-cmp")]
        public IActionResult SpravkaLoadCmp([FromBody] CompareController.CompareParameters compareParameters)
        {
            string json = "";

            if (compareParameters != null
                && !string.IsNullOrEmpty(compareParameters.packet1path))
            {
                int spravka1Index = compareParameters.spravka1index;
                if (!string.IsNullOrEmpty(compareParameters.packet2path))
                {
                    int spravka2Index = compareParameters.spravka2index;
                    try
                    {
                        _logger.LogInformation("Post запрос " + CompareRoute.BASE_URL + "/" + CompareRoute.SPRAVKA_LOAD_CMP + ".");
                        _logger.LogInformation($"Параметры сравнения:{Environment.NewLine}" +
                                               $"packet1path = {compareParameters.packet1path}{Environment.NewLine}" +
                                               $"spravka1index = {compareParameters.spravka1index}{Environment.NewLine}" +
                                               $"packet2path = {compareParameters.packet2path}{Environment.NewLine}" +
                                               $"spravka2index = {compareParameters.spravka2index}{Environment.NewLine}");

                        string packet1path = ValidateUrl(compareParameters.packet1path);
                        string packet2path = ValidateUrl(compareParameters.packet2path);

                        Xsb.Model.Пакет ПакетПервый = LoadPacket(packet1path);
                        Xsb.Model.Пакет ПакетВторой = LoadPacket(packet2path);

                        Справка справкаПервого = ПакетПервый.Справки[spravka1Index];
                        Справка справкаВторого = ПакетВторой.Справки[spravka2Index];


                        var comparer = new PackageComparer(справкаПервого, справкаВторого, null, null, false, false, true);
                        // Compare runs here only for its effect on the loaded справки; its result
                        // object is never read in this action, and the first package is serialized
                        // afterwards.
                        comparer.Compare();

                        json = JsonConvert.SerializeObject(ПакетПервый, Formatting.Indented);
                        // Unset DateTime values serialize as 0001-01-01T00:00:00, and stripping
                        // that text blanks them, so "date": "0001-01-01T00:00:00" becomes "date":
                        // "". The replace works on raw text, so any string containing that exact
                        // sequence changes too.
                        json = json.Replace("0001-01-01T00:00:00", "");
                        object deserialized = JsonConvert.DeserializeObject(json);
                        // Only the first справка's title sheet decides this. When it is filled in
                        // for the applicant themselves, its ЛичныеДанные token is replaced by
                        // ЛичныеДанныеЗаявителя in the JSON, and the null-conditional skips the
                        // swap when ЛичныеДанные is absent.
                        if (ПакетПервый.Справки.Count > 0)
                        {
                            if (ПакетПервый.Справки[0].ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСебя)
                            {
                                ((JToken)deserialized).SelectToken( "Справки.[0].ТитульныйЛист.ЛичныеДанные" )
                                    ?.Replace( ((JToken)deserialized).SelectToken( "Справки.[0].ТитульныйЛист.ЛичныеДанныеЗаявителя" ) );
                            }
                        }
                        deserialized = JsonUtils.GetPackageFormat((JToken)deserialized);
                        json = deserialized.ToString();
                    }
                    catch (Exception exc)
                    {
                        // On failure json stays empty, and the response is empty content with a
                        // success status.
                        _logger.LogError(exc, "!!!Ошибка загрузки-сравнения справок.");
                    }
                }
            }

            _logger.LogInformation("result:" + Environment.NewLine + json);
            return Content(json);
        }

        /// <summary>
        /// загрузить пакет для сравнения и выдать список лиц
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("load-package-persons")]
        public IActionResult LoadPersons([FromBody] CompareController.LoadPersonParams parameters)
        {
            string json = null;
            string path = "";
            Xsb.Model.Пакет package = null;
            string packetPath = null;
            // A missing body or path is rejected with 406 before anything is logged or loaded.
            if (parameters == null || string.IsNullOrEmpty( parameters.path ))
            {
                return StatusCode(StatusCodes.Status406NotAcceptable, "bad parameters");
            }
            _logger.LogInformation($"Post запрос {CompareRoute.BASE_URL}/{CompareRoute.LOAD_PACKAGE_PERSONS} params: {parameters.path}");
            try
            {
                if (!string.IsNullOrEmpty(parameters.path))
                {
                    path = System.Web.HttpUtility.UrlDecode(parameters.path.Replace("+", "%2B"));
                }

                (package, packetPath) = XsbUtils.LoadPreparePackageFromFile(path, Program.packageVersion, Program.appVersion);

                json = JsonUtils.MakeJsonFromPackage( package );
            }
            catch (Exception exc)
            {
                _logger.LogError(exc, "Ошибка загрузки пакета из '" + path + "'");
            }
            // An empty json means loading or conversion failed. The 406 echoes the raw path as
            // received, not the decoded one, and Program's compare state is left unchanged.
            if (string.IsNullOrEmpty(json))
            {
                return StatusCode(StatusCodes.Status406NotAcceptable, parameters.path);
            }
            // Stored only after success, these replace any earlier compare package for every later
            // request in the process.
            Program.comparePacketPath = packetPath;
            Program.comparePackage = package;
            _logger.LogInformation("result:" + Environment.NewLine + json);
            return Content(json);
        }

        /// <summary>
        /// освободить пакет для сравнения
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Route("dispose-compare-package")]
        
        public IActionResult DisposeComparePackage()
        {
            _logger.LogInformation("Post запрос " + CompareRoute.BASE_URL+ "/" + CompareRoute.DISPOSE_COMPARE_PACKAGE + ".");
            // Clearing both fields makes any later default-mode call to LoadComparedPersons return
            // 406 until a package is loaded again. The action returns 200 even when nothing was
            // loaded.
            Program.comparePacketPath = null;
            Program.comparePackage = null;

            return StatusCode(StatusCodes.Status200OK);
        }

        /// <summary>
        /// сравнение загруженного пакета
        /// </summary>
        /// <returns></returns>
        /// 
        [HttpGet]
        [Route("load-compared-persons")]
        public IActionResult LoadComparedPersons([FromQuery] int index1, int index2, bool current = false, bool analyseMode = false)
        {
            // Only index1 carries [FromQuery], but in an ApiController the other simple parameters
            // are also bound from the query string. There are three modes: analyseMode compares
            // справка index1 of Program.package with itself, current compares two справки of
            // Program.package, and the default compares index1 of Program.package with index2 of
            // Program.comparePackage.
            List<Xsb.Model.Справка> list = new List<Xsb.Model.Справка>();

            _logger.LogInformation($"Post запрос {CompareRoute.BASE_URL}/{CompareRoute.LOAD_COMPARED_PERSONS} params: {index1}, {index2}, {current}");

            string err = null;
            ObjectResult result = null ;

            // убраны ошибки для анализа справок, так как он выполняется при загрузке и выгрузка не должна быть ошибочной
            if (Program.comparePackage == null && current == false && !analyseMode)
            {
                err = "Не загружен пакет для сравнения";
                _logger.LogError(err);
                result = StatusCode( StatusCodes.Status406NotAcceptable, err);
            }
            else if (Program.package == null)
            {
                err = "Не загружен исходный пакет";
                _logger.LogError(err);
                result = StatusCode(StatusCodes.Status406NotAcceptable, err);
            }
            else if (Program.package.Справки == null || Program.package.Справки.Count <= index1 || index1 < 0)
            {
                // Checks run in order and stop at the first failure; for example, with three
                // справки in the main package, index1=3 fails here because Count <= index1.
                err = $"В текущем пакете нет справки с индексом index1={index1}";
                _logger.LogError(err);
                result = StatusCode(StatusCodes.Status406NotAcceptable, err);
            }
            else
            {
                if (!analyseMode && !current)
                {
                    // index2 is checked against whichever package supplies the second справка; in
                    // analyse mode it is not checked at all, because the second справка is
                    // index1's.
                    if (Program.comparePackage.Справки == null || Program.comparePackage.Справки.Count <= index2 || index2 < 0)
                    {
                        err = $"В сравниваемом пакете нет справки с индексом index2={index2}";
                        _logger.LogError(err);
                        result = StatusCode(StatusCodes.Status406NotAcceptable, err);
                    }
                }

                if (!analyseMode && current)
                {
                    if (Program.package.Справки == null || Program.package.Справки.Count <= index2 || index2 < 0)
                    {
                        err = $"В текущем пакете Нет справки с индексом index2={index2}";
                        _logger.LogError(err);
                        result = StatusCode(StatusCodes.Status406NotAcceptable, err);
                    }
                }
            }

            if (result != null)
            {
                return result;
            }

            try
            {
                Xsb.Model.Справка person1 = Program.package.Справки[index1];

                Xsb.Model.Справка person2 = analyseMode ? person1 : (current ? Program.package.Справки[index2] : Program.comparePackage.Справки[index2]);

                if (analyseMode)
                {
                    // Analyse mode forces current to false, so the comparison gets current=false
                    // and Program.comparePackage as its fourth argument, which may be null here
                    // because its null check is skipped in this mode.
                    current = false;
                }
                (Xsb.Model.Справка p1, Xsb.Model.Справка p2) = CompareUtils.CreatePersonComparision(
                    person1, 
                    person2, 
                    Program.package, 
                    (current ? Program.package : Program.comparePackage), 
                    current, 
                    analyseMode, 
                    saveCmpResult: true);

                // The list holds exactly the two справки returned by the comparison, first then
                // second.
                list.Add(p1);
                list.Add(p2);
            }
            catch (Exception exc)
            {
                err = "Ошибка сравнения пакетов: " + exc.Message;
                _logger.LogError(exc, "Сравнения пакетов");
                return StatusCode(StatusCodes.Status500InternalServerError, err);
            }

            string json = JsonUtils.MakeJsonFromPersonsList( list );
            // The main package's comparison results are cleared only after the JSON has been built
            // from the list.
            Program.package.ClearCompareResult();
            _logger.LogInformation("result:" + Environment.NewLine + json);
            return Content(json);
        }



        /// <summary>
        /// выполняет анализ для каждой справки основного пакета 
        /// при равенстве результатов выдет ответ
        /// </summary>
        /// <returns></returns>
        /// 
        [HttpGet]
        [Route("analyse-package")]
        public IActionResult AnalysePackage()
        {
            List<Xsb.Model.Справка> list = new List<Xsb.Model.Справка>();
            _logger.LogInformation($"Post запрос {CompareRoute.BASE_URL}/{CompareRoute.ANALYSE_PACKAGE}");

            string err = null;
            try
            {
                // Each справка is compared with itself in analyse mode; a null Program.package or
                // Справки throws and becomes a 500 response.
                foreach (var person in Program.package.Справки)
                {
                    var person1 = person;
                    var person2 = person;
                    // Comparison results are saved only for a справка filled in for the applicant
                    // themselves; a missing title sheet makes the flag false.
                    var isСправкаЗаявителя = person.ТитульныйЛист?.ЗаполняетсяНа == ЗаполняетсяНа.НаСебя;
                    var (p1, p2) = CompareUtils.CreatePersonComparision(person1, person2, Program.package, Program.package, false, analyse: true, saveCmpResult: isСправкаЗаявителя);

                    // Only the first element of each returned pair is collected, so the list has
                    // one entry per справка, in package order.
                    list.Add(p1);
                }
            }
            catch( Exception exc)
            {
                err = "Ошибка анализа пакета: " + exc.Message;
                _logger.LogError(exc, "Анализ пакета");
                return StatusCode(StatusCodes.Status500InternalServerError, err);
            }

            string json = JsonUtils.MakeJsonFromPersonsList(list);
            // Cleared after serialization, as in LoadComparedPersons.
            Program.package.ClearCompareResult();
            _logger.LogInformation("result:" + Environment.NewLine + json);
            return Content(json);
        }

        /// <summary>
        /// некоторое количество параметров, необходимое для сравнения
        /// </summary>
        public class CompareParameters
        {
            /// <summary>
            /// Bound from the JSON request body by property name. Omitted indexes default to 0, and
            /// the paths may be URL-encoded because they pass through ValidateUrl.
            /// </summary>
            public string packet1path { get; set; }
            public int spravka1index { get; set; } 
            public string packet2path { get; set; }
            public int spravka2index { get; set; }
        }

        /// <summary>
        /// параметры загрузки лиц пакета
        /// </summary>
        public class LoadPersonParams
        {
            /// <summary>
            /// A URL-encoded package path, decoded with the same plus-preserving step as
            /// ValidateUrl.
            /// </summary>
            public string path { get; set; }
        }
    }
}
