/*
 * Holds elements in a List in insertion order. Add refuses only null, so equal values can be
 * stored more than once, and AddRange appends a collection as given. Remove deletes the first
 * element the comparer matches and reports whether one was found.
 */
namespace Norrivio.Xsb.Utils;

public class JustASet<TElement>
{
    private readonly IEqualityComparer<TElement> _comparer;
    private List<TElement> _items;

    public JustASet(IEqualityComparer<TElement> comparer)
    {
        // A null comparer falls back to the default equality for TElement, which is what Remove
        // then uses.
        _comparer = comparer ?? EqualityComparer<TElement>.Default;
        _items = new List<TElement>();
    }

    public bool Add(TElement value)
    {
        if (value == null)
            return false;

        _items.Add(value);
        return true;
    }

    public void AddRange(IEnumerable<TElement> collection) => _items.AddRange(collection);

    public bool Remove(TElement value)
    {
        int count = _items.Count;
        if (count == 0)
            return false;

        bool found = false;
        for (int i = 0; i < count; ++i)
        {
            if (_comparer.Equals(_items[i], value))
            {
                _items.RemoveAt(i);
                found = true;
                break;
            }
        }
        return found;
    }

    public void Clear() => _items.Clear();
}
