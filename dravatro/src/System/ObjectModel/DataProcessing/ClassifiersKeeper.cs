/*
 * Preloads classifiers into static fields that ClassifierManager reads first. Init loads the bank
 * classifier from BanksClassifier.xml, then every id that an XmlClassifierReader reports for
 * Classifiers.xml. Before each pass, the reader's document, when it has one, becomes Classifier's
 * shared source. Each id is still loaded through Classifier.Load with the file name, which fills
 * that class's cache as well. Failures are logged per id and do not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Extensions.Logging;
using dravatro.Models.System.ObjectModel.DataProcessing;

namespace System.ObjectModel.DataProcessing
{
    public class ClassifiersKeeper
    {
        public static Classifier BanksClassifier;
        public static Dictionary<string, Classifier> ClassifiersDictionary = new Dictionary<string, Classifier>();
        private readonly ILogger _logger;
        public ClassifiersKeeper(ILogger logger)
        {
            _logger = logger;
        }

        public void Init()
        {
            InitBankClassifiers();
            InitClassifiers();
        }

        public void InitClassifiers(string fileName = "Classifiers.xml")
        {
            var reader = _prepareSource(fileName, "Classifier");

            foreach (string id in reader.GetIds())
            {
                try
                {
                    var classif = Classifier.Load(id, fileName);

                    if (classif != null)
                    {
                        // Dictionary.Add throws on a repeated id; the catch below logs it and the
                        // first entry is kept.
                        ClassifiersDictionary.Add(id, classif);
                        _logger.LogInformation("Инициализация классификатора $" + fileName + " с id " + id);
                    }

                }
                catch (Exception e)
                {
                    _logger.LogError(e, $"Инициализация классификатора ${fileName} с id {id} не удалась");
                }
            }
        }
        public void InitBankClassifiers(string fileName = "BanksClassifier.xml")
        {
            var reader = _prepareSource(fileName, "Classifier");
            try
            {
                // Loaded under a fixed id; on failure or null, BanksClassifier keeps its previous
                // value.
                var classif = Classifier.Load("Банки", fileName);
                if (classif != null)
                    BanksClassifier = classif;
            }
            catch (Exception e)
            {
                _logger.LogError(e, $"Инициализация классификатора ${fileName} не удалась");
            }
        }
        private XmlClassifierReader _prepareSource(string fileName, string tagName)
        {

            // Both file names resolve inside the Properties folder under the application base
            // directory.
            var reader = new XmlClassifierReader(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Properties", fileName), tagName, _logger);
            if (reader.XmlDocument != null)
                Classifier.SetSource(reader.XmlDocument);
            return reader;
        }
    }
}
