namespace Norrivio.Xsb.Utils;

/// <summary>
/// Compares two sequences as multisets: order is ignored, and each element of one sequence must be
/// matched by its own element of the other.
/// </summary>
public class MultiSetComparer<T> : IEqualityComparer<IEnumerable<T>>
{
    public MultiSetComparer(IEqualityComparer<T> comparer = null)
    {
        Comparer = comparer ?? EqualityComparer<T>.Default;
    }

    public IEqualityComparer<T> Comparer { get; protected set; }

    /// <summary>
    /// Hash used to group the elements; when not set, the Comparer's hash is used.
    /// </summary>
    public Func<T, int> GetHashCodeExternalFunction { get; protected set; }

    public bool Equals(IEnumerable<T> first, IEnumerable<T> second)
    {
        if (ReferenceEquals(first, second)) return true;
        if (first == null || second == null) return false;

        var firstList = first.ToList();
        var secondList = second.ToList();
        if (firstList.Count != secondList.Count) return false;

        // Elements are grouped by hash, so only elements of the same group are compared.
        var groups = new Dictionary<int, JustASet<T>>();
        var nulls = 0;
        foreach (var item in firstList)
        {
            if (item == null)
            {
                nulls++;
                continue;
            }
            var hash = Hash(item);
            if (!groups.TryGetValue(hash, out var group)) groups[hash] = group = new JustASet<T>(Comparer);
            group.Add(item);
        }

        foreach (var item in secondList)
        {
            if (item == null)
            {
                if (nulls-- == 0) return false;
                continue;
            }
            if (!groups.TryGetValue(Hash(item), out var group) || !group.Remove(item)) return false;
        }
        return true;
    }

    public int GetHashCode(IEnumerable<T> list)
    {
        // Addition does not depend on the order of the elements.
        var hash = 0;
        if (list != null)
            foreach (var item in list)
                unchecked { hash += item == null ? 0 : Hash(item); }
        return hash;
    }

    private int Hash(T item) => GetHashCodeExternalFunction?.Invoke(item) ?? Comparer.GetHashCode(item);
}
