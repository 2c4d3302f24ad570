/*
 * Names the argument reported to ThrowHelper when a null check fails; DistinctBy passes source and
 * keySelector.
 */
namespace System.Linq {

    internal enum ExceptionArgument
    {
        collectionSelector,
        count,
        elementSelector,
        enumerable,
        first,
        func,
        index,
        inner,
        innerKeySelector,
        keySelector,
        outer,
        outerKeySelector,
        predicate,
        resultSelector,
        second,
        selector,
        source,
        third,
        size
    }
}
