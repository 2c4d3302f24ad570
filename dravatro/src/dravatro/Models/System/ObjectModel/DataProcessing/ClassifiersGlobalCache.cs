using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ObjectModel.DataProcessing;

namespace dravatro.Models.System.ObjectModel.DataProcessing
{
    /// <summary>
    /// Thread-safe cache of values per classifier id, loaded from Classifiers.xml on the first
    /// request.
    /// </summary>
    public class ClassifiersGlobalCache
    {
        /// <summary>
        /// Кэш классификаторов. Ключ - имя классификатора, значение - Список допустиммых значений.
        /// </summary>
        private ConcurrentDictionary<string, IEnumerable<string>> classifiersCache;

        public ClassifiersGlobalCache()
        {
            this.classifiersCache = new ConcurrentDictionary<string, IEnumerable<string>>();
        }
        /// <summary>
        /// Получить все значения для указанного классификатора.
        /// </summary>
        public IEnumerable<string> GetValues(string classifierId)
        {
            IEnumerable<string> classifierValues;
            // Two concurrent misses may both load. TryAdd keeps the first result, and the other
            // caller returns its own copy.
            if (!classifiersCache.TryGetValue(classifierId, out classifierValues))
            {
                // Не найден в кэше - загружем и кладем в кэш
                var classifierManager = new ClassifierManager();
                classifierValues = classifierManager.GetValues(classifierId, @"Classifiers.xml");
                classifiersCache.TryAdd(classifierId, classifierValues);
            }
            return classifierValues;
        }


    }
}
