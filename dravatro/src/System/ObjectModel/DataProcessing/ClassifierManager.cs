/*
 * Answers classifier queries by id as flat value lists, gender-filtered lists or a tree of
 * ClassifierItemEntity nodes. Each query goes through _getClassifier. It prefers the classifiers
 * ClassifiersKeeper preloaded and otherwise loads one through Classifier.Load under a lock shared
 * by all instances; load errors become null and then an empty result. The flat queries list only
 * top-level items and return deferred LINQ sequences that are evaluated when enumerated.
 * IncludeSpecific decides whether GetInformation adds each item's specific list to its children.
 */
using System.Collections.Generic;
using System.Linq;
using dravatro.Models;
using dravatro.Models.Help;
using dravatro.Models.System.ObjectModel.DataProcessing;

namespace System.ObjectModel.DataProcessing
{
    public class ClassifierManager
    {
        public bool IncludeSpecific { get; set; }

        public IEnumerable<string> GetValues(string id, string fileName = null)
        {
            var classifier = this._getClassifier(id, fileName);
            if (classifier == null || classifier.Items == null)
            {
                return Enumerable.Empty<string>();
            }
            // Drops any value containing "separator" in any letter case. Enumerating a classifier
            // yields its top-level items.
            return classifier.Select((ClassifierItem x) => x.Value).Where((string x) => !x.ToLower().Contains("separator"));
        }



        public IEnumerable<string> GetGenderValues(string id, Sex sex, string fileName = null)
        {
            var classifier = this._getClassifier(id, fileName);
            if (classifier == null || classifier.Items == null)
            {
                return Enumerable.Empty<string>();
            }
            var result = Enumerable.Empty<string>();
            // Unknown returns every item, while Male and Female keep items whose Watermark is "м"
            // or "ж" respectively. Any other Sex value gives an empty sequence.
            if (sex == Sex.Unknown)
            {
                result = classifier.Select((ClassifierItem x) => x.Value);
            }
            else if (sex == Sex.Male)
            {
                result = from x in classifier
                         where x.Watermark == 'м'.ToString()
                         select x into i
                         select i.Value;
            }
            else if (sex == Sex.Female)
            {
                result = from x in classifier
                         where x.Watermark == 'ж'.ToString()
                         select x into i
                         select i.Value;
            }
            return result;
        }

        /// <summary>
        /// Filters the same way as GetGenderValues, but each entry also carries the Sex that GetSex
        /// derives from the item's Watermark.
        /// </summary>
        public IEnumerable<GenderValueEntity> GetGenderNameValues(string id, Sex sex, string fileName = null)
        {
            var classifier = this._getClassifier(id, fileName);
            if (classifier == null || classifier.Items == null)
            {
                return Enumerable.Empty<GenderValueEntity>();
            }
            IEnumerable<GenderValueEntity> result;
            switch (sex)
            {
                case Sex.Unknown:
                    result = classifier.Select((ClassifierItem x) => new GenderValueEntity
                    {
                        Sex = x.Watermark.GetSex(),
                        Value = x.Value
                    });
                    break;
                case Sex.Male:
                    result = from x in classifier
                             where x.Watermark == 'м'.ToString()
                             select x into i
                             select new GenderValueEntity
                             {
                                 Sex = i.Watermark.GetSex(),
                                 Value = i.Value
                             };
                    break;
                case Sex.Female:
                    result = from x in classifier
                             where x.Watermark == 'ж'.ToString()
                             select x into i
                             select new GenderValueEntity
                             {
                                 Sex = i.Watermark.GetSex(),
                                 Value = i.Value
                             };
                    break;
                default:
                    result = Enumerable.Empty<GenderValueEntity>();
                    break;
            }
            return result;
        }

        public IEnumerable<ClassifierItemEntity> GetInformation(string id, string fileName = null)
        {
            var classifier = this._getClassifier(id, fileName);
            // A missing classifier gives an empty list rather than null.
            return classifier == null ? new List<ClassifierItemEntity>() : this._manage(classifier);
        }

        private Classifier _getClassifier(string id, string fileName = null)
        {
            // This read happens outside the lock, and a null id throws ArgumentNullException here
            // before the empty check below is reached.
            if (ClassifiersKeeper.ClassifiersDictionary.ContainsKey(id))
            {
                return ClassifiersKeeper.ClassifiersDictionary[id];
            }
            Classifier classifier = null;
            // The lock object is static, so loads from every manager instance run one at a time
            // over Classifier's static document and cache.
            lock (ClassifierManager._locker)
            {
                classifier = _getClassifierLocked(classifier, id, fileName);

                return classifier;
            }
        }

        private Classifier _getClassifierLocked(Classifier classifier, string id, string fileName = null)
        {
            // дальше подгружаю классификатор на основе пришедшего id
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            // Any exception from loading, such as malformed XML, is swallowed and reported as
            // null.
            try
            {
                classifier = Classifier.Load(id, fileName);
            }
            catch (Exception)
            {
                return null;
            }
            return classifier;
        }

        /// <summary>
        /// Builds one entity per top-level item, each carrying its whole subtree.
        /// </summary>
        private List<ClassifierItemEntity> _manage(Classifier classifier)
        {
            var list = new List<ClassifierItemEntity>();
            if (classifier.Items == null)
            {
                return list;
            }
            foreach (var classifierItem in classifier.Items)
            {
                _manageItem(classifierItem, list);
            }
            return list;
        }

        /// <summary>
        /// Children are added first, and then, when IncludeSpecific is on, the specific items
        /// follow as leaf entities. Example: item A with children A1 and A2 and specific S1 maps to
        /// A with Items A1, A2, S1.
        /// </summary>
        private void _manageItem (ClassifierItem classifierItem, IList<ClassifierItemEntity> entities)
        {
            var classifierItemEntity = this._map(classifierItem);
            entities.Add(classifierItemEntity);
            this._handleChildren(classifierItem, classifierItemEntity);
            if (!this.IncludeSpecific || classifierItem.SpecificList == null)
            {
                return;
            }
            foreach (var i in classifierItem.SpecificList)
            {
                // Specific items are mapped without their own children.
                classifierItemEntity.Items.Add(this._map(i));
            }
        }

        private void _handleChildren(ClassifierItem classifierItem, ClassifierItemEntity classifierItemEntity)
        {
            if (classifierItem.Items == null)
            {
                return;
            }
            foreach (var classifierItem2 in classifierItem.Items)
            {
                _manageItem(classifierItem2, classifierItemEntity.Items);
            }
        }

        /// <summary>
        /// Copies only Value, so a null Value replaces the entity's empty-string default.
        /// </summary>
        private ClassifierItemEntity _map(ClassifierItem classifierItem)
        {
            return new ClassifierItemEntity { Value = classifierItem.Value };
        }

        public static Classifier ClassifierInstance = null;

        public static object _locker = new object();
    }
}
