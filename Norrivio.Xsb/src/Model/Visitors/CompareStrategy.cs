/*
 * Compares two section collections of the same entity type and splits their items into three sets:
 * items found only in the first, items found only in the second, and items found in both. Entities
 * are matched by a private comparer built from EqualityVisitor and GetHashCodeVisitor, not by
 * their own Equals. Load must run before the other members, because it fills the three lists and
 * the result collection. Load also stamps each item with a CompareGroup that holds its outcome and
 * a display label.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Norrivio.Xsb.Utils;

namespace Norrivio.Xsb.Model.Visitors
{
    /// <summary>
    /// Section fields hold the last collections passed to Load. Before the first Load the except
    /// and intersection lists are null.
    /// </summary>
    internal class CompareStrategy<T> : ICompareStrategy<T> where T : EntityModel
    {
        private readonly Comparator<T> _comparator;
        private ISectionCollection<T> _section1;
        private string _section1Caption;
        private List<T> _section1Except;
        private ISectionCollection<T> _section2;
        private string _section2Caption;
        private List<T> _section2Except;
        private List<T> _sectionsIntersection;

        public CompareStrategy()
        {
            ResultCollection = new ObservableCollection<T>();
            // One comparer instance serves every Load call. Its visitors decide which entities
            // count as the same item across the two sections.
            _comparator = new Comparator<T>(new EqualityVisitor(), new GetHashCodeVisitor());
        }


        public string GetComparisonArticle(T item)
        {
            // Generic first/second labels are used when both captions are equal, including both
            // null, or both are empty or null. Otherwise the caption is added to the label. For
            // example, with captions "A" and "B", an item found only in the second section gets
            // the mismatch label ending in "B".
            if (string.Equals(_section1Caption, _section2Caption) ||
                (string.IsNullOrEmpty(_section1Caption) && string.IsNullOrEmpty(_section2Caption)))
                if (SectionsIntersection.Contains(item))
                    return "Совпадения";
                else if (Section1Except.Contains(item))
                    return "Несоответствия в первой справке";
                else if (Section2Except.Contains(item))
                    return "Несоответствия во второй справке";
                else
                    return "Неизвестный раздел сравнения";
            // List Contains here uses T's default equality, not the visitor comparer. It finds an
            // item because the lists hold the very instances that Load put there.
            if (SectionsIntersection.Contains(item))
                return "Совпадения";
            else if (Section1Except.Contains(item))
                return "Несоответствия в справке " + _section1Caption;
            else if (Section2Except.Contains(item))
                return "Несоответствия в справке " + _section2Caption;
            else
                return "Неизвестный раздел сравнения";
        }

        /// <summary>
        /// Checks run in a fixed order and a later match overwrites an earlier one: 1 means first
        /// only, 2 means second only, 3 means both, and 0 means not found.
        /// </summary>
        public int GetComparisonIndex(T item)
        {
            var i = 0;
            if (Section1Except.Contains(item))
                i = 1;
            if (Section2Except.Contains(item))
                i = 2;
            if (SectionsIntersection.Contains(item))
                i = 3;
            return i;
        }

        /// <summary>
        /// Returns 0 when nothing matches. Otherwise it starts at 3 and subtracts 1 for each empty
        /// except list. For example, 5 shared items, 0 first-only and 2 second-only items give 2.
        /// Identical sections give 1.
        /// </summary>
        public int GetOverlapIndexNumber()
        {
            if (SectionsIntersection.Count == 0) return 0;
            var result = 3;
            if (Section1Except.Count == 0) result--;
            if (Section2Except.Count == 0) result--;
            return result;
        }

        /// <summary>
        /// Each call replaces all earlier results, so any list taken from an earlier Load becomes
        /// stale.
        /// </summary>
        public void Load(ISectionCollection<T> section1, ISectionCollection<T> section2, string section1Caption,
            string section2Caption)
        {
            ResultCollection.Clear();
            _section1Caption = section1Caption;
            _section2Caption = section2Caption;
            _section1 = section1;
            _section2 = section2;
            // Both except lists and the intersection are sorted by Order, so items appear in their
            // section's own sequence.
            _section1Except = CompareUtils.Except(_section1, _section2, _comparator).OrderBy(it => it.Order).ToList();
            _section2Except = CompareUtils.Except(_section2, _section1, _comparator).OrderBy(it => it.Order).ToList();
            // LINQ Intersect returns distinct items from the first sequence that match the second,
            // so shared items are always the instances from section1. Their section2 counterparts
            // are left unstamped.
            _sectionsIntersection = _section1.Intersect(_section2, _comparator).OrderBy(it => it.Order).ToList();
            // The three lists must all be built before these loops, because GetComparisonArticle
            // looks items up in them. The result collection holds first-only items, then
            // second-only items, then shared items.
            foreach (var e in _section1Except)
            {
                // The group is written onto the entity itself, so the models passed in are
                // changed.
                e.CompareGroup = new CompareGroup(CompareResult.Section1Except, GetComparisonArticle(e));
                ResultCollection.Add(e);
            }

            foreach (var e in _section2Except)
            {
                e.CompareGroup = new CompareGroup(CompareResult.Section2Except, GetComparisonArticle(e));
                ResultCollection.Add(e);
            }

            foreach (var e in _sectionsIntersection)
            {
                e.CompareGroup = new CompareGroup(CompareResult.SectionsIntersection, GetComparisonArticle(e));
                ResultCollection.Add(e);
            }
        }

        public ICollection<T> ResultCollection { get; }

        public IList<T> Section1Except => _section1Except;

        public IList<T> Section2Except => _section2Except;

        public IList<T> SectionsIntersection => _sectionsIntersection;

        /// <summary>
        /// Adapts the two visitors to IEqualityComparer for use by Except and Intersect.
        /// </summary>
        private class Comparator<TSource> : IEqualityComparer<TSource> where TSource : EntityModel
        {
            private readonly IModelNodeVisitor<EntityModel, bool> _equalityVisitor;
            private readonly IModelNodeVisitor<object, int> _hashCodeVisitor;

            public Comparator(IModelNodeVisitor<EntityModel, bool> equalityVisitor,
                IModelNodeVisitor<object, int> hashCodeVisitor)
            {
                _equalityVisitor = equalityVisitor;
                _hashCodeVisitor = hashCodeVisitor;
            }

            public bool Equals(TSource x, TSource y)
            {
                // Null never equals anything, not even another null.
                if (x == null || y == null)
                    return false;
                // The first item accepts the equality visitor and receives the second item as its
                // argument.
                return x.Accept(_equalityVisitor, (EntityModel)y);
            }

            public int GetHashCode(TSource obj)
            {
                // Hash-based matching in Intersect finds equal items only when the hash visitor
                // gives the same hash to entities that the equality visitor treats as equal.
                return obj.Accept(_hashCodeVisitor, null);
            }
        }
    }
}
