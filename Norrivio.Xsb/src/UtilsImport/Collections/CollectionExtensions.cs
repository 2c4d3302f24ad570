using System.Collections.Generic;

namespace Norrivio.Xsb.UtilsImport.Collections
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Расширение, добавляющее пакет элементов в коллекцию.
        /// </summary>
        /// <param name="collection">Расширяемая коллекция.</param>
        /// <param name="items">Добавляемые элементы.</param>
        /// <typeparam name="T">Тип элемента в коллекции.</typeparam>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }
}
