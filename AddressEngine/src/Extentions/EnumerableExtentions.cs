/*
 * Provides DistinctBy, which yields an element only when its key has not been seen, keeping the
 * first element for each key in source order. The public overloads check their arguments as soon
 * as they are called, because only the private method is an iterator. That iterator runs lazily
 * and records seen keys in a HashSet.
 */
namespace AddressEngine.Extentions {
    using System;
    using System.Collections.Generic;

    internal static class EnumerableExtentions  {
        private const  int DefaultInternalSetCapacity = 7;

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector) {
            return DistinctBy(source, keySelector, null);
        }

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey> comparer) {
            if (source == null) {
                ThrowHelper.ThrowArgumentNullException(ExceptionArgument.source);
            }
            if (keySelector == null) {
                ThrowHelper.ThrowArgumentNullException(ExceptionArgument.keySelector);
            }
            return DistinctByIterator(source, keySelector, comparer);
        }

        private static IEnumerable<TSource> DistinctByIterator<TSource, TKey>(IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey> comparer) {
            // A null comparer gives HashSet the default equality for TKey; 7 is only the starting
            // capacity.
            HashSet<TKey> set = new HashSet<TKey>(DefaultInternalSetCapacity, comparer);
            foreach (var element in source) {
                if (set.Add(keySelector(element))) {
                    yield return element;
                }
            }
        }
    }
}
