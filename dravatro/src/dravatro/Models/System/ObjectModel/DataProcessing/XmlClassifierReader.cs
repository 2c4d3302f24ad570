/*
 * Loads an XML classifier file once, in the constructor, and lists the Id attribute of every
 * element with the given tag name. If the file cannot be loaded, the error is logged and
 * XmlDocument stays null, so GetIds returns an empty list instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Extensions.Logging;

namespace dravatro.Models.System.ObjectModel.DataProcessing
{
    public class XmlClassifierReader
    {
        public XmlDocument XmlDocument;

        private string _pathToFile;

        private string _tagName;
        
        private readonly ILogger _logger;

        public XmlClassifierReader(string pathToFile, string tagName, ILogger logger)
        {
            _pathToFile = pathToFile;

            _tagName = tagName;
            
            _logger = logger;
            // Reading runs after the logger is assigned, because _readFile logs through it on
            // failure.
            _readFile();
        }

        public IEnumerable<string> GetIds()
        {
            var result = new List<string>();

            if (XmlDocument == null)
            {
                return result;
            }

            var list = XmlDocument.GetElementsByTagName(_tagName);
            foreach (XmlNode note in list)
            {
                // Elements without an Id attribute are skipped; duplicate ids are kept.
                var id = note.Attributes?["Id"];
                if (id != null)
                {
                    result.Add(id.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Чтение отдельно добавленного файла
        /// </summary>
        private void _readFile()
        {
            var xmlDocument = new XmlDocument();
            try
            {
                xmlDocument.Load(_pathToFile);
                // Assigned only after Load returns without error, so XmlDocument stays null rather
                // than holding a partly loaded document.
                XmlDocument = xmlDocument;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Не удалось прочитать содержимое файла классификатора $" + _pathToFile);
            }
        }
    }
}
