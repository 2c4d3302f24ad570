/*
 * Loads classifier entities from an XML file in the application's Properties folder into a static
 * dictionary keyed by id, shared by every instance. _prepareSource builds an XmlClassifierReader
 * for that path and, when it yields a document, hands it to ClassifierEntity.SetSource; only after
 * that are the ids read from the reader and each one loaded through ClassifierEntity.Load. Null
 * results are skipped, and an exception for one id is logged without stopping the rest.
 */
using System.Collections.Generic;
using System.IO;
using System.ObjectModel.DataProcessing;
using Microsoft.Extensions.Logging;
using dravatro.Models.System.ObjectModel.DataProcessing;

namespace System.ObjectModel.DataProcessing;

public class ClassifierEntityKeeper
{
    public static Dictionary<string, БК.МодельДанных.Классификатор.ClassifierEntity> ClassifiersDictionary = new Dictionary<string, БК.МодельДанных.Классификатор.ClassifierEntity>();

    private readonly ILogger _logger;

    public ClassifierEntityKeeper(ILogger logger)
    {
        _logger = logger;
    }

    public void Init()
    {
        InitClassifiers("Classifiers.xml");
    }

    public void InitClassifiers(string fileName = "Classifiers.xml")
    {
        foreach (var id in _prepareSource(fileName, "Classifier").GetIds())
        {
            try
            {
                var c = БК.МодельДанных.Классификатор.ClassifierEntity.Load(id, fileName);
                if (c != null)
                {
                    // Dictionary.Add throws on an id already present, so a repeated id, or a
                    // second call to Init, ends in the catch below and is logged as a failure
                    // instead of replacing the entry.
                    ClassifiersDictionary.Add(id, c);
                    _logger.LogInformation($"Инициализация классификатора ${fileName} с id {id}");
                }
            }
            catch (Exception e)
            {
                _logger.LogError(e, $"Инициализация классификатора ${fileName} с id {id} не удалась");
            }
        }
    }

    private XmlClassifierReader _prepareSource(string fileName, string tagName)
    {
        var source = new XmlClassifierReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Properties", fileName), tagName, _logger);
        // With no document, SetSource is not called, but the ids are still read from this reader.
        if (source.XmlDocument != null)
        {
            БК.МодельДанных.Классификатор.ClassifierEntity.SetSource(source.XmlDocument);
        }
        return source;
    }
}
