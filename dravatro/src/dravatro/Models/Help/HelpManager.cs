/*
 * Loads help entries of a named type from an XML file in the application's Properties folder and
 * returns them keyed by string. Failures never escape: a missing file or any reading error is
 * logged and yields an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Extensions.Logging;

namespace dravatro.Models.Help
{
    public class HelpManager
    {
        private readonly ILogger _logger;

        public HelpManager(ILogger logger)
        {
            _logger = logger;
        }

        public Dictionary<string, HelpItem> GetItems(string type)
        {

            // Example: type Reference resolves to <base directory>/Properties/Reference.xml and is
            // read with the /Reference/Item path.
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Properties", type + ".xml");

            if (!File.Exists(file))
            {
                _logger.Log(LogLevel.Error, "Файл ресурсов подсказок " + type + ".xml не найден");
                return new Dictionary<string, HelpItem>();
            }

            try
            {
                var reader = new ReferenceReader();

                var xPath = getXPath(type);
                return reader.Read(file, xPath);
            }

            catch (Exception ex)
            {
                _logger.Log(LogLevel.Error, ex.Message);
                return new Dictionary<string, HelpItem>();
            }

        }

        private string getXPath(string type)
        {
            // The match is exact and case-sensitive; every other type reads PageItem nodes.
            if (type == "Reference")
            {
                return "/Reference/Item";
            }

            return "/Reference/PageItem";
        }
    }
}
