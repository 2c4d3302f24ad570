using System.Collections.Specialized;

namespace Norrivio.Xsb.Model;

/// <summary>
/// A section that is itself the list of its items, as SectionCollection is.
/// </summary>
public interface ISectionCollection<T> : ISection, IList<T>, INotifyCollectionChanged
{
    /// <summary>
    /// Ключ раздела: числовое значение его номера.
    /// </summary>
    int KeyIndex { get; }
}
