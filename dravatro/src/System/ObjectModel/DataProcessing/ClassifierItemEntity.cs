/*
 * Plain tree node holding only a display value and its child nodes, neither null at first.
 */
using System.Collections.Generic;

namespace System.ObjectModel.DataProcessing
{
    public class ClassifierItemEntity
    {
        public string Value { get; set; } = string.Empty;

        public List<ClassifierItemEntity> Items { get; private set; } = new List<ClassifierItemEntity>();
    }
}
