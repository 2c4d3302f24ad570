/*
 * Labels an entity with the compare outcome it fell into, plus a display title that ToString
 * returns. Equality, hashing and ordering all use only Result, so two groups with the same Result
 * count as equal even when their titles differ, and sorting follows the enum's values.
 */
using System;

namespace Norrivio.Xsb.Model.Visitors
{
    public class CompareGroup : IEquatable<CompareGroup>, IComparable<CompareGroup>
    {
        public CompareGroup(CompareResult result, string title)
        {
            Result = result;
            Title = title;
        }

        public CompareResult Result { get; }
        public string Title { get; }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((CompareGroup)obj);
        }

        /// <summary>
        /// The enum value is the hash, which matches equality by Result alone. The Title is ignored
        /// here.
        /// </summary>
        public override int GetHashCode() => (int)Result;
        public override string ToString() => Title;

        // Comparable
        public int CompareTo(CompareGroup other) => Result.CompareTo(other.Result);

        // Equals
        public bool Equals(CompareGroup other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Result == other.Result;
        }
    }
}
