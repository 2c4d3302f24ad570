/*
 * Adds a child list to XsbObject; Items has no setter, so the list instance is fixed at
 * construction while its contents stay mutable.
 */
using System.Collections.Generic;

namespace Norrivio.Xsb.Internal.Model
{
    public abstract class XsbObjectCollection<TChild> : XsbObject
        where TChild : XsbObject
    {
        protected XsbObjectCollection()
        {
            Items = new List<TChild>();
        }

        /// <summary>
        /// Получить список атрибутов.
        /// </summary>
        public List<TChild> Items { get; }
    }
}
