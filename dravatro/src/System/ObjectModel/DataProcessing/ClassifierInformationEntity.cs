/*
 * Wraps a list of classifier item nodes that starts out empty.
 */
using System.Collections.Generic;

namespace System.ObjectModel.DataProcessing
{
    public class ClassifierInformationEntity
    {
        public List<ClassifierItemEntity> Items { get; set; } = new List<ClassifierItemEntity>();
    }
}
