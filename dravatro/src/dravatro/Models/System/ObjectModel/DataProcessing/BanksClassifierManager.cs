/*
 * Turns the bank classifier's items into name and address records, using each item's Value as the
 * name and its Info as the address. The classifier comes from ClassifiersKeeper.BanksClassifier
 * when that is set. Otherwise it is loaded from the given id and file, and a failed load gives an
 * empty sequence.
 */
using System.Collections.Generic;
using System.Linq;
using System.ObjectModel.DataProcessing;

namespace dravatro.Models.System.ObjectModel.DataProcessing
{
    public class BankClassifierEntity
    {
        public string Name { get; set; }
        public string Address { get; set; }
    }

    public class BankClassifierManager
    {
        public static Classifier ClassifierInstance = null;
        public IEnumerable<BankClassifierEntity> GetInformation(string id = "Банки", string fileName = "BanksClassifier.xml")
        {
            var classifier = _getClassifier(id, fileName);
            if (classifier == null)
                return Enumerable.Empty<BankClassifierEntity>();

            var results = new List<BankClassifierEntity>();
            foreach (var item in classifier.Items)
            {
                results.Add(new BankClassifierEntity()
                {
                    Name = item.Value, Address = item.Info
                });
            }

            return results;
        }
        
        /// <summary>
        /// Any exception from Classifier.Load is swallowed and reported as null, which
        /// GetInformation turns into an empty result.
        /// </summary>
        private Classifier _getClassifier(string id, string fileName)
        {
            if (ClassifiersKeeper.BanksClassifier != null)
            {
                return ClassifiersKeeper.BanksClassifier;
            }

            try
            {
                return Classifier.Load(id, fileName);
            }
            catch
            {
                return null;
            }

        }
    }
}
